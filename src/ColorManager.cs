/*
 * Holds the visual theme: a color scheme that sets the background texture, fog color and bad-hit
 * color, and a paint color that blends along Variables.Color.ColorList as floors go up. Boss
 * schemes are applied without replacing the stored standard one, so EnterLevel can return to it
 * after a boss level. NextColor must run before a cylinder is built, since GenerateMaterial makes
 * a fresh material from the new color.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public ColorScheme ActiveColorScheme
    {
        get;
        private set;
    }

    public void SetColorScheme(ColorScheme colorScheme, bool isBossLevel)
    {
        // Only non-boss schemes are stored, so EnterLevel on a normal level needs an earlier
        // non-boss call to have set one.
        if(isBossLevel == false)
        {
            standardColorScheme = colorScheme;
        }
        ActiveColorScheme = colorScheme;
        badHitMaterial.color = Variables.Color.BadHitColor;
        backgroundMat.mainTexture = colorScheme.BackgroundTexture;
        fogGradientSprite.color = colorScheme.FogGradientColor;
    }

    public void EnterLevel()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            SetColorScheme(Levels.BossLevels.CurrentBossLevel.ColorScheme, true);
        }
        else
        {
            SetColorScheme(standardColorScheme, false);
        }
    }

    public Material BadHitMaterial
    {
        get
        {
            return badHitMaterial;
        }
    }

    public void NextColor()
    {
        GenerateColor();
        GenerateMaterial();
    }

    public Color CurrentColor()
    {
        return currentColor;
    }

    public void GenerateColor()
    {
        // Each color in ColorList spans NumberOfSteps floors. With 4 steps, 3 colors and floor 6,
        // prevIndex is 1, step is 2 and nextIndex is 2, giving a color halfway between entries 1
        // and 2. Past the list end prevIndex restarts at 0, and nextIndex wraps from the last
        // entry to 0.
        int prevIndex = Levels.Manager.CurrentFloor / Variables.Color.NumberOfSteps;
        int step = Levels.Manager.CurrentFloor % Variables.Color.NumberOfSteps;
        if (prevIndex >= Variables.Color.ColorList.Count)
        {
            prevIndex = 0;
        }

        int nextIndex = prevIndex + 1;
        if (nextIndex >= Variables.Color.ColorList.Count)
        {
            nextIndex = 0;
        }

        currentColor = Color.Lerp(Variables.Color.ColorList[prevIndex], Variables.Color.ColorList[nextIndex], (float)step / Variables.Color.NumberOfSteps);
    }

    public void GenerateMaterial()
    {
        paintBallMat.color = CurrentColor();
        paintSplatParticles.SetColor("_TintColor", CurrentColor());

        // A new material is made on every call, so each cylinder keeps its own color while the
        // shared paint-ball and splat materials change.
        materialForNextLevel = Instantiate(baseMaterial);
        materialForNextLevel.color = CurrentColor();
    }

    public Material CurrentMaterial
    {
        get
        {
            return materialForNextLevel;
        }
    }

    [SerializeField]
    private Material baseMaterial;
    [SerializeField]
    private Material paintBallMat;
    [SerializeField]
    private Material paintSplatParticles;
    [SerializeField]
    private Material backgroundMat;
    [SerializeField]
    private SpriteRenderer fogGradientSprite;

    private Color currentColor;

    private ColorScheme standardColorScheme;

    private Material materialForNextLevel;

    [SerializeField]
    private Material badHitMaterial;
}
