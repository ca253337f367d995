/*
 * Tapping opens data management through Core.GDPR.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_DataManagement : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick( PointerEventData eventData ) {
        Core.GDPR.OpenDataManagement();
    }
}
