/*
 * Front-end tab button. A tap sends the screen manager to this button's configured horizontal
 * position, and MakeActive and MakeInactive switch activeObj on or off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_FrontEndNavigation : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    GameObject activeObj;
    [SerializeField]
    float frontEndRectMinXForThisScreen;

    public void OnPointerClick( PointerEventData eventData ) {
        Core.ScreenManager.GotoScreenAtPosition( frontEndRectMinXForThisScreen );
    }

    public void MakeInactive() {
        activeObj.SetActive( false );
    }

    public void MakeActive() {
        activeObj.SetActive( true );
    }
}
