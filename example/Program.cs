using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene, starts it, then runs typed commands from standard input, one a
/// line, until "quit" or the end of input:
///   wait SECONDS        frames of 1/60 s real time for that long
///   click NAME [N]      a click on the Nth (default 1st) active object of that name, then a frame
///   press NAME [N]      a pointer down on it, then a frame
///   key Escape          the key pressed for one frame
///   drag FROM TO        the mouse down at FROM, moved to TO, up (fractions of the screen's width)
///   pause / resume      the app paused / back
///   show                the screen
///   quit
/// </summary>
internal static class Program
{
    const float FrameTime = 1f / 60f;

    static int Main()
    {
        var scene = new GameScene();
        Host.StartScene();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            string command = words[0].ToLowerInvariant();
            if (command == "quit") break;
            try
            {
                Run(scene, command, words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }

    static void Run(GameScene scene, string command, string[] words)
    {
        switch (command)
        {
            case "wait":
                if (words.Length < 2 || !TryNumber(words[1], out float seconds) || seconds < 0)
                {
                    Console.WriteLine("usage: wait SECONDS");
                    return;
                }
                Frames(Mathf.RoundToInt(seconds * 60f));
                break;

            case "click":
            case "press":
                if (words.Length < 2)
                {
                    Console.WriteLine("usage: " + command + " NAME [N]");
                    return;
                }
                int n = 1;
                if (words.Length > 2 && (!int.TryParse(words[2], out n) || n < 1))
                {
                    Console.WriteLine("usage: " + command + " NAME [N]");
                    return;
                }
                GameObject target = scene.Find(words[1], n);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[1] + (n > 1 ? " #" + n : ""));
                    return;
                }
                if (command == "click") Host.Click(target);
                else Host.PointerDown(target);
                Frames(1);
                break;

            case "key":
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key))
                {
                    Console.WriteLine("usage: key Escape");
                    return;
                }
                Host.PressKey(key);
                Frames(1);
                break;

            case "drag":
                if (words.Length < 3 || !TryNumber(words[1], out float from) || !TryNumber(words[2], out float to))
                {
                    Console.WriteLine("usage: drag FROM TO (fractions of the screen's width)");
                    return;
                }
                Drag(from, to);
                break;

            case "pause":
                Host.ApplicationPause(true);
                break;

            case "resume":
                Host.ApplicationPause(false);
                break;

            case "show":
                Console.Write(scene.Show());
                break;

            default:
                Console.WriteLine("unknown command: " + command + " (wait, click, press, key, drag, pause, resume, show, quit)");
                break;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(FrameTime);
    }

    /// <summary>Mouse down at FROM, five moves to TO, mouse up; a frame after each step.</summary>
    static void Drag(float from, float to)
    {
        const int steps = 5;
        Host.SetMouse(true, MousePosition(from));
        Frames(1);
        for (int i = 1; i <= steps; i++)
        {
            Host.SetMouse(true, MousePosition(from + (to - from) * i / steps));
            Frames(1);
        }
        Host.SetMouse(false, MousePosition(to));
        Frames(1);
    }

    static Vector3 MousePosition(float fraction)
    {
        return new Vector3(fraction * Screen.width, Screen.height / 2f, 0f);
    }

    static bool TryNumber(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
