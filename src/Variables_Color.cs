/*
 * Holds the list of color schemes and exposes the active scheme's colors, step count and bad-hit
 * color, read from the color manager on each access.
 */
using System.Collections.Generic;
using UnityEngine;

public class Variables_Color : MonoBehaviour
{
    [SerializeField] private List<ColorScheme> _colorSchemes;

    public List<Color> ColorList
    {
        get { return Core.ColorManager.ActiveColorScheme.ColorList; }
     }

    public int NumberOfSteps
    {
        get { return Core.ColorManager.ActiveColorScheme.NumberOfSteps; }
    }

    public Color BadHitColor
    {
        get { return Core.ColorManager.ActiveColorScheme.BadHitColor; }
    }

    public ColorScheme GetColorScheme(int index)
    {
        return _colorSchemes[index];
    }

    /// <summary>
    /// List.IndexOf returns -1 when the scheme is not in the list.
    /// </summary>
    public int GetColorSchemeIndex(ColorScheme scheme)
    {
        return _colorSchemes.IndexOf(scheme);
    }

    public List<ColorScheme> AllColorSchemes
    {
        get { return _colorSchemes; }
    }

    public ColorScheme GetRandomColorScheme()
    {
        // Integer Random.Range excludes its upper bound, and the lower bound of 1 means index 0 is
        // never picked. With 4 schemes it returns index 1, 2 or 3.
        return _colorSchemes[Random.Range(1, _colorSchemes.Count)];
    }
}
