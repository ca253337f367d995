/*
 * Each enable hides the flash, resets the mesh scale and plays the looping clip, so a reused gem
 * starts from the same state after a collect animation. DoAnimation switches to the collect clip.
 */
using UnityEngine;

public class Gem : MonoBehaviour {
    [SerializeField] private Animation gemAnimation;
    [SerializeField] private AnimationClip gemLoop, gemCollect;
    [SerializeField] private GameObject gemMeshObj, gemFlashObj;

    private void OnEnable() {
        gemFlashObj.SetActive(false);

        gemMeshObj.transform.localScale = Vector3.one;

        gemAnimation.clip = gemLoop;
        gemAnimation.Play();
    }

    public void DoAnimation() {
        gemAnimation.clip = gemCollect;
        gemAnimation.Play();
    }
}
