/*
 * Holds the music and sound-effect on/off state and applies it to the mixer. Every change goes
 * through SetVolumes. SetVolumes writes the exposed musicVol and sfxVol parameters: the configured
 * level when on, and -80 dB, the mixer's floor, when off. It also shows each off indicator while
 * that channel is off.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Audio_Settings : MonoBehaviour {
    [SerializeField]
    AudioMixer masterMixer;
    [SerializeField]
    GameObject musicOffGroup;
    [SerializeField]
    GameObject sfxOffGroup;
    [SerializeField]
    float musicVolume = 3.0f;
    [SerializeField]
    float sfxVolume = 6.0f;

    public bool IsMusicOn { get; private set; }
    public bool IsSFXOn { get; private set; }

    /// <summary>
    /// Sets both flags together and applies them, so the mixer and the indicators match the loaded
    /// values.
    /// </summary>
    public void LoadSettings( bool music, bool sfx ) {
        IsMusicOn = music;
        IsSFXOn = sfx;

        SetVolumes();
    }

    public void ToggleMusic() {
        IsMusicOn = !IsMusicOn;
        SetVolumes();
    }
    public void ToggleSFX() {
        IsSFXOn = !IsSFXOn;
        SetVolumes();
    }
    void SetVolumes() {
        if( IsMusicOn )
            masterMixer.SetFloat( "musicVol", musicVolume );
        else
            masterMixer.SetFloat( "musicVol", -80.0f );

        if( IsSFXOn )
            masterMixer.SetFloat( "sfxVol", sfxVolume );
        else
            masterMixer.SetFloat( "sfxVol", -80.0f );

        musicOffGroup.SetActive( !IsMusicOn );
        sfxOffGroup.SetActive( !IsSFXOn );
    }
}
