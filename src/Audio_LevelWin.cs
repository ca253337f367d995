/*
 * Plays level-completion audio: PlayLevelComplete starts two sources together so their clips
 * layer, and PlayButtonChange plays a separate cue.
 */
using UnityEngine;

public class Audio_LevelWin : MonoBehaviour {
    [SerializeField]
    AudioSource levelComplete;
    [SerializeField]
    AudioSource levelComplete2;
    [SerializeField]
    AudioSource playButtonChange;

    public void PlayLevelComplete() {
        levelComplete.Play();
        levelComplete2.Play();
    }

    public void PlayButtonChange() {
        playButtonChange.Play();
    }
}
