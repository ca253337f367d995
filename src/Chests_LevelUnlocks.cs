/*
 * Tracks which entry of levelsToUnlockOnComplete is the next chest goal, shows that level on a
 * label and has Chests.Manager refresh the start-screen chest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chests_LevelUnlocks : MonoBehaviour
{
    public int NextIndexToUnlock { get; private set; }

    public void Load(int index)
    {
        NextIndexToUnlock = index;
        UpdateUI();
    }

    private void UpdateUI()
    {
        unlockString.text = "COMPLETE LEVEL " + levelsToUnlockOnComplete[NextIndexToUnlock];
        Chests.Manager.SetStartScreenChestAnim();
    }

    public bool IsReadyToUnlock()
    {
        // With goals 3, 6 and 10 and index 1, the chest is ready once CurrentLevel reaches 6. The
        // list needs an entry at NextIndexToUnlock, or this and UpdateUI throw.
        return Levels.Manager.CurrentLevel >= levelsToUnlockOnComplete[NextIndexToUnlock];
    }

    public void CheckIfReadyToUnlock()
    {
        UpdateUI();
    }

    public void ChestIsUnlocked()
    {
        // The index moves on before OpenChest and UpdateUI, so the label and chest animation
        // already show the next goal.
        NextIndexToUnlock++;
        Chests.Opening.OpenChest();
        UpdateUI();
        Core.SaveLoad.SaveGame();
    }

    [SerializeField]
    private Text unlockString;

    [SerializeField]
    private List<int> levelsToUnlockOnComplete;
}
