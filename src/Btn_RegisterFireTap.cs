/*
 * Registers a fire tap on pointer down, so the tap counts on press rather than after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_RegisterFireTap : MonoBehaviour, IPointerDownHandler {
    public void OnPointerDown( PointerEventData eventData ) {
        Core.PlayerInput.RegisterTap();
    }
}
