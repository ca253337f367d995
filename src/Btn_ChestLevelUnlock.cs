/*
 * Tapping tells the chest level-unlock flow that its chest is unlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_ChestLevelUnlock : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick( PointerEventData eventData ) {
        Chests.LevelUnlock.ChestIsUnlocked();
    }
}
