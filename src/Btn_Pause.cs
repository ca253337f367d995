/*
 * Opens the pause menu on a tap or the Escape key. It does nothing while the level-win routine is
 * running, so the game cannot be paused during that sequence.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_Pause : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    GameObject pauseMenuPopup;

    public void OnPointerClick( PointerEventData eventData ) {
        TryToPause();
    }
    void Update() {
        if( Input.GetKeyDown( KeyCode.Escape ) ) {
            TryToPause();
        }
    }
    void TryToPause() {
        if( !Sequences.LevelWin.IsInRoutine )
            pauseMenuPopup.SetActive( true );
    }
}
