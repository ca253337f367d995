/*
 * Tapping opens the leaderboard through Core.LeaderboardManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_Leaderboard : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick( PointerEventData eventData ) {
        Core.LeaderboardManager.ShowLeaderBoard();
    }
}
