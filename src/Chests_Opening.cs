/*
 * Opens a chest and shows its contents in a popup: PopulateChest picks the reward, OpenChest
 * grants, saves and reports it, and ClaimContents closes the popup and shows the mini chest again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chests_Opening : MonoBehaviour
{
    [SerializeField]
    private GameObject chestPopupObj;
    [SerializeField]
    private GameObject chestMiniModelObj;
    [SerializeField]
    private GameObject chestMiniShopObj;

    [SerializeField]
    private Image characterIconImage;

    [SerializeField]
    private Text gemCountText;

    [SerializeField]
    private GameObject stampOfNewness;

    private ColorScheme thisCharacter;
    private int numberOfGems;

    public void OpenChest()
    {
        PopulateChest();
        Core.GemManager.AwardGems(numberOfGems);
        // PopulateChest checked the unlock state before this call, so the new stamp reflects
        // whether the scheme was locked before the chest opened.
        Core.ShopManager.UnlockItem(thisCharacter);
        PowerUps.PowerUpsManager.AwardSlowMos(1);
        Core.SaveLoad.SaveGame();
        Core.PlayerStats.AddChestOpened();
        Core.SaveLoad.SavePlayerData();
        // Reported after AddChestOpened, so the analytics count includes this chest.
        Core.AnalyticsManager.OpenChest();
        Core.PlayerStats.UpdateUI();
        chestPopupObj.SetActive(true);
        chestMiniModelObj.SetActive(false);
        chestMiniShopObj.SetActive(false);
    }

    public void ClaimContents()
    {
        Core.GemManager.UpdateUI();
        chestPopupObj.SetActive(false);
        chestMiniModelObj.SetActive(true);
        chestMiniShopObj.SetActive(true);
    }

    private void PopulateChest()
    {
        // Every chest gives a fixed 50 gems and one random color scheme, which may already be
        // owned; the stamp shows only for a scheme that is still locked.
        numberOfGems = 50;
        gemCountText.text = "+" + numberOfGems;

        thisCharacter = Variables.Color.GetRandomColorScheme();
        if(Core.ShopManager.IsItemUnlocked(thisCharacter))
        {
            stampOfNewness.SetActive(false);
        }
        else
        {
            stampOfNewness.SetActive(true);
        }
        characterIconImage.sprite = thisCharacter.ShopIconSprite;
    }
}
