/*
 * UpdateSpeed sets the music pitch to Time.timeScale and forwards the call to the paint-splat and
 * effect sounds.
 */
using UnityEngine;

public class Audio_Music : MonoBehaviour {
    [SerializeField]
    AudioSource musicSource;

    public void UpdateSpeed() {
        AudioManager.PaintSplat.UpdateSpeed();
        AudioManager.EffectFX.UpdateSpeed();
        musicSource.pitch = Time.timeScale;
    }
}
