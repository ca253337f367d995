/*
 * Plays the firing, splat, bad-hit and gem sounds and retunes them when game speed changes.
 * UpdateSpeed sets every source's pitch to Time.timeScale, so at a timeScale of 0.5 they play at
 * half speed and an octave lower. PlayFire starts the fire and thud clips together, each skipping
 * its own lead-in.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audio_PaintSplat : MonoBehaviour {
    [SerializeField]
    List<AudioSource> splatSounds;
    [SerializeField]
    AudioSource fireSound;
    [SerializeField]
    AudioSource thudSound;
    [SerializeField]
    AudioSource badHitSound;
    [SerializeField]
    AudioSource gemCollectSound;
    [SerializeField]
    float whooshSkip = 0.1f;
    [SerializeField]
    float thudskip = 0.2f;


    public void PlayFire() {
        fireSound.time = whooshSkip;
        fireSound.Play();
        thudSound.time = thudskip;
        thudSound.Play();
    }
    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so any index from 0 to Count - 1 can
    /// play; splatSounds must not be empty.
    /// </summary>
    public void PlaySplat() {
        splatSounds[Random.Range( 0, splatSounds.Count )].Play();
    }
    public void PlayBadHit() {
        badHitSound.Play();
    }
    public void PlayCollectGem() {
        gemCollectSound.Play();
    }

    public void UpdateSpeed() {
        foreach( AudioSource splatSound in splatSounds )
            splatSound.pitch = Time.timeScale;
        fireSound.pitch = Time.timeScale;
        thudSound.pitch = Time.timeScale;
        badHitSound.pitch = Time.timeScale;
        gemCollectSound.pitch = Time.timeScale;
    }
}
