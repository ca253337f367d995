/*
 * Tapping starts the game through Core.GameFlow.StartGame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Btn_Play : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick( PointerEventData eventData ) {
        Core.GameFlow.StartGame();
    }
}
