/*
 * An asset holding one visual theme: its id, shop icon, paint colors, step count, bad-hit color,
 * background texture and fog color, all exposed through read-only properties. Instances are
 * created from the asset menu and read by ShopItem, and through the active scheme by
 * Variables_Color.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ColorScheme")]
public class ColorScheme : ScriptableObject
{
    [SerializeField] private int _id;
    [SerializeField] private Sprite _shopIconSprite;
    [SerializeField] private List<Color> _colorList;
    [SerializeField] private int _numberOfSteps;
    [SerializeField] private Color _badHitColor;
    [SerializeField] private Texture _backgroundTexture;

    [SerializeField] private Color _fogGradientColor;
    

    public int Id
    {
        get { return _id; }
    }

    public Sprite ShopIconSprite
    {
        get { return _shopIconSprite; }
    }

    public List<Color> ColorList
    {
        // Returns the serialized list itself, not a copy, so a caller that changes it changes the
        // asset's data.
        get { return _colorList; }
    }

    public int NumberOfSteps
    {
        get { return _numberOfSteps; }
    }

    public Color BadHitColor
    {
        get { return _badHitColor; }
    }

    public Texture BackgroundTexture
    {
        get { return _backgroundTexture; }
    }

    public Color FogGradientColor
    {
        get { return _fogGradientColor; }
    }
}
