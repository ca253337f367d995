/*
 * Claims the opened chest's contents on a tap, or on the Escape key, which Update polls every
 * frame while this object is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_ChestClaim : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick( PointerEventData eventData ) {
        Chests.Opening.ClaimContents();
    }

    void Update() {
        if( Input.GetKeyDown( KeyCode.Escape ) )
            Chests.Opening.ClaimContents();
    }
}
