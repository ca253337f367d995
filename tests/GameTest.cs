using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start does: the scene that GameScene builds, the engine
/// stand-in's frames and input, its own save folder, and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    protected GameScene Scene;

    /// <summary>Statics cleared: the stand-ins' services start fresh for each test.</summary>
    protected GameTest()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, Path.Combine(SaveFolder, "data"));
        Console.SetOut(output);
        ClearStatics(typeof(Host).Assembly);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }

    /// <summary>What the game and the stand-ins printed so far.</summary>
    protected string Output { get { return output.ToString(); } }

    private static void ClearStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type == typeof(UnityEngine.Random)) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsInitOnly && !field.IsLiteral) field.SetValue(null, null);
            }
        }
    }

    /// <summary>
    /// A new process of the game on this test's saves: its statics cleared, the scene built and
    /// started. The services behind the stand-ins (store, ads, sign-in) keep what they had.
    /// </summary>
    protected void Start()
    {
        ClearStatics(typeof(Core).Assembly);
        Scene = new GameScene();
        Host.StartScene();
        Host.Frame();
    }

    /// <summary>Writes a save file as the game names it (e.g. "SaveData_v2.txt"), for a returning player.</summary>
    protected void WriteSave(string name, string json)
    {
        Directory.CreateDirectory(SaveFolder);
        File.WriteAllText(Path.Combine(SaveFolder, "data" + name), json);
    }

    /// <summary>A returning player with that save, on the front end.</summary>
    protected void StartAt(int level = 0, int gems = 0, int slowMos = 3, int rapidFires = 3)
    {
        WriteSave("SaveData_v2.txt", "{\"level\":" + level + ",\"gems\":" + gems + ",\"slowMoCount\":" + slowMos
            + ",\"rapidFireCount\":" + rapidFires + ",\"isMusicOn\":true,\"isSFXOn\":true}");
        Start();
        Wait(0.1f);
    }

    /// <summary>From the front end: Btn_Play, then the wait until the gun is ready.</summary>
    protected void StartLevel()
    {
        Click("Btn_Play");
        Wait(3.5f);
    }

    /// <summary>How many times the text was printed.</summary>
    protected int Count(string text) { return Regex.Matches(Output, Regex.Escape(text)).Count; }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Host.Frame();
    }

    protected GameObject Get(string name, int n = 1)
    {
        GameObject found = Scene.Find(name, n);
        Assert.True(found != null, name + " is not active");
        return found;
    }

    protected bool IsActive(string name) { return Scene.Find(name) != null; }

    protected void Click(string name, int n = 1)
    {
        Assert.True(Host.Click(Get(name, n)));
        Host.Frame();
    }

    protected void Press(string name, int n = 1)
    {
        Assert.True(Host.PointerDown(Get(name, n)));
        Host.Frame();
    }

    protected static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
    }

    /// <summary>The text of the named object, active or not.</summary>
    protected string Text(string name)
    {
        GameObject found = Scene.FindAny(name);
        Assert.True(found != null, name + " does not exist");
        return found.GetComponent<Text>().text;
    }

    protected string SaveFile(string name)
    {
        string path = Path.Combine(SaveFolder, "data" + name);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    /// <summary>A section's angle from the front of the tower, in degrees, as a person sees it.</summary>
    private static float Angle(CylinderSection section)
    {
        Vector3 offset = section.Detector.position - Core.CylinderManager.CurrentCylinder.transform.position;
        return (float)(Math.Atan2(offset.x, -offset.z) * 180 / Math.PI);
    }

    private static float Wrap(float angle) { return angle > 180 ? angle - 360 : angle <= -180 ? angle + 360 : angle; }

    /// <summary>
    /// Waits until a section (painted or not, as asked) is turning to the front where the paint
    /// will land, then presses the fire area and waits for the paint to land.
    /// </summary>
    protected void Fire(bool atPainted = false)
    {
        float travel = GameScene.GetField<float>(Core.PaintGun, "timeBetweenAnimStartAndHit");
        // The press reaches the game in the next frame, and the paint lands after the travel time.
        int travelFrames = (int)Math.Round(travel * 60) + 1;
        List<CylinderSection> sections = GameScene.GetField<List<CylinderSection>>(Core.CylinderManager.CurrentCylinder, "cylinderSections");
        float last = Angle(sections[0]);
        for (int i = 0; i < 1200; i++)
        {
            Host.Frame();
            float step = Wrap(Angle(sections[0]) - last);
            last = Angle(sections[0]);
            if (step == 0 || TurnComing(travelFrames + 1)) continue;
            CylinderSection target = sections.OrderBy(s => Math.Abs(Wrap(Angle(s) + step * travelFrames))).First();
            if (target.IsHit == atPainted && Math.Abs(Wrap(Angle(target) + step * travelFrames)) < 8)
            {
                Press("Btn_RegisterFireTap");
                Wait(travel + 0.05f);
                return;
            }
        }
        Assert.Fail("no section came to the front");
    }

    /// <summary>Whether the spin may change direction within that many frames (a person sees it slow).</summary>
    private static bool TurnComing(int frames)
    {
        SpinManager spin = Core.SpinManager;
        float progress = GameScene.GetField<float>(spin, "rotationProgress") + frames / 60f / GameScene.GetField<float>(spin, "sequenceTime");
        List<float> times = GameScene.GetField<List<float>>(spin, "changeDirectionTimes");
        int next = GameScene.GetField<int>(spin, "directionTimeIndex");
        return progress > 1 || next < times.Count && times[next] <= progress;
    }

    /// <summary>Fires at unpainted sections until the level's win popup shows.</summary>
    protected void PlayLevel()
    {
        for (int i = 0; i < 600 && !IsActive("WinPopup"); i++)
        {
            if (IsActive("PaintGun.paintGunLoadObject") && Core.BulletManager.IsBulletsLeft) Fire();
            else Wait(0.1f);
        }
        Assert.True(IsActive("WinPopup"), "the level was not won");
    }
}
