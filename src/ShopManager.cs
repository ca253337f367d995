/*
 * Builds one shop entry per colour scheme at Start and keeps the list through which schemes are
 * looked up, unlocked, activated and saved. Unlocks and activation changes are saved immediately
 * through Core.SaveLoad. SaveAll writes only unlocked entries, and LoadAll applies saved records
 * by ID, so locked items keep their defaults. NewSave gives a fresh game the first scheme
 * unlocked, active and already seen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour {
    [SerializeField] private ShopItem shopItemPrefab;
    [SerializeField] private Transform gridLayout;

    [SerializeField] private GameObject blinkingSkinObj;

    private List<ShopItem> activeShopItems;

    private int currentlySelected;

    private void Start() {
        activeShopItems = new List<ShopItem>();

        for (int i = 0; i < Variables.Color.AllColorSchemes.Count; i++) {
            ShopItem newItem = Instantiate(shopItemPrefab);
            newItem.transform.SetParent(gridLayout);
            // Resetting position and scale after parenting puts the entry at its parent's origin
            // at unit scale.
            newItem.transform.localPosition = Vector3.zero;
            newItem.transform.localScale = Vector3.one;
            newItem.Setup(Variables.Color.AllColorSchemes[i]);
            activeShopItems.Add(newItem);
        }
    }

    #region Update

    /// <summary>
    /// Returns false for a scheme with no matching entry as well as for a locked one.
    /// </summary>
    public bool IsItemUnlocked(ColorScheme scheme) {
        foreach (ShopItem shop in activeShopItems) {
            if (shop.Scheme == scheme) {
                return shop.IsUnlocked;
            }
        }
        return false;
    }

    public void UnlockItem(ColorScheme scheme) {
        foreach (ShopItem shop in activeShopItems) {
            if (shop.Scheme == scheme) {
                // An item that is already unlocked is skipped, so no save happens for it.
                if (!shop.IsUnlocked) {
                    shop.Unlock(false);
                    Core.SaveLoad.SaveShopItems();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Deactivates every entry except item; item itself is not changed here.
    /// </summary>
    public void UpdateShop(ShopItem item) {
        foreach (ShopItem shop in activeShopItems) {
            if (shop != item) {
                shop.SetNotActive();
            }
        }
        Core.SaveLoad.SaveShopItems();
    }

    #endregion

    #region Save Load

    public List<ShopItemSave> SaveAll() {
        List<ShopItemSave> saveData = new List<ShopItemSave>();

        for (int i = 0; i < activeShopItems.Count; i++) {
            if (activeShopItems[i].IsUnlocked) {
                ShopItemSave saveItem = new ShopItemSave();
                saveItem.Id = activeShopItems[i].Id;
                saveItem.IsActive = activeShopItems[i].IsActive;
                saveItem.IsUnlocked = activeShopItems[i].IsUnlocked;
                saveItem.IsSelectedOnce = activeShopItems[i].IsSelectedOnce;
                saveData.Add(saveItem);
            }
        }

        return saveData;
    }

    public void LoadAll(List<ShopItemSave> saveData) {
        foreach (ShopItemSave save in saveData) {
            foreach (ShopItem shop in activeShopItems) {
                // Unmatched saved IDs are ignored.
                if (shop.Id == save.Id) {
                    shop.LoadData(save);
                }
            }
        }
    }

    #endregion

    public void NewSkinTest() {
        bool hasNewSkin = false;

        foreach (ShopItem shop in activeShopItems) {
            // The marker stays on while any unlocked scheme has never been selected.
            if (shop.IsUnlocked && !shop.IsSelectedOnce) {
                hasNewSkin = true;
            }
        }

        blinkingSkinObj.SetActive(hasNewSkin);
    }

    public void NewSave() {
        ShopItemSave saveItem = new ShopItemSave();
        // Indexes the first entry, so at least one colour scheme must exist.
        saveItem.Id = activeShopItems[0].Id;
        saveItem.IsUnlocked = true;
        saveItem.IsActive = true;
        saveItem.IsSelectedOnce = true;

        activeShopItems[0].LoadData(saveItem);
    }
}
