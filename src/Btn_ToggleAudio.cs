/*
 * Toggles music or sound effects in Audio_Settings, chosen for each button by isMusicToggle in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_ToggleAudio : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    bool isMusicToggle;

    public void OnPointerClick( PointerEventData eventData ) {
        if( isMusicToggle )
            AudioManager.Settings.ToggleMusic();
        else
            AudioManager.Settings.ToggleSFX();
    }
}
