using UnityEngine;

/// <summary>
/// Holds the slow-motion activation sound.
/// </summary>
public class Audio_EffectFX : MonoBehaviour {
    public AudioSource slowMoActivate;

    public void PlaySlowMoFX() {
        slowMoActivate.Play();
    }

    /// <summary>
    /// Called by Audio_Music.UpdateSpeed; the pitch follows timeScale as the music's does.
    /// </summary>
    public void UpdateSpeed() {
        slowMoActivate.pitch = Time.timeScale;
    }
}
