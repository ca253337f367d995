/*
 * Gives the game static access to each scene audio component. Awake fills every field with an
 * active object of that type from FindObjectOfType, or null if there is none. Callers that run in
 * Start or later can therefore use AudioManager.Music and the others directly.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public static Audio_CylinderEffects CylinderEffects;
    public static Audio_EffectFX EffectFX;
    public static Audio_LevelWin LevelWin;
    public static Audio_Music Music;
    public static Audio_PaintSplat PaintSplat;
    public static Audio_Settings Settings;

    void Awake() {
        CylinderEffects = (Audio_CylinderEffects)FindObjectOfType( typeof( Audio_CylinderEffects ) );
        EffectFX = (Audio_EffectFX)FindObjectOfType( typeof( Audio_EffectFX ) );
        LevelWin = (Audio_LevelWin)FindObjectOfType( typeof( Audio_LevelWin ) );
        Music = (Audio_Music)FindObjectOfType( typeof( Audio_Music ) );
        PaintSplat = (Audio_PaintSplat)FindObjectOfType( typeof( Audio_PaintSplat ) );
        Settings = (Audio_Settings)FindObjectOfType( typeof( Audio_Settings ) );
    }
}
