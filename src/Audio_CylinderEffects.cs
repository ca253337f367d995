/*
 * Plays the cylinder highlight and impact sounds partway into their clips. Setting
 * AudioSource.time before Play skips the first highlightSkip or impactSkip seconds, which are 0.2
 * and 0.5 by default.
 */
using UnityEngine;

public class Audio_CylinderEffects : MonoBehaviour {
    [SerializeField]
    AudioSource cylinderHighlight;
    [SerializeField]
    AudioSource cylinderImpact;

    [SerializeField]
    float highlightSkip = 0.2f;
    [SerializeField]
    float impactSkip = 0.5f;

    public void PlayCylinderHighlight() {
        cylinderHighlight.time = highlightSkip;
        cylinderHighlight.Play();
    }
    public void PlayCylinderImpact() {
        cylinderImpact.time = impactSkip;
        cylinderImpact.Play();
    }
}
