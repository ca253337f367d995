/*
 * One entry in the skin shop, tied to a color scheme. Setup shows the icon and locks the item
 * unless a debug setting unlocks all, and LoadData restores unlock and selection from a save. A
 * click on an unlocked item makes its scheme the active one and tells the shop manager. The
 * new-skin badge shows for items that are unlocked but never selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image ballIconImage;
    [SerializeField] private GameObject tickObject;
    [SerializeField] private GameObject lockedObj;
    [SerializeField] private GameObject badgeOfNewness;

    public ColorScheme Scheme;

    public int Id { get; private set; }

    public bool IsSelectedOnce { get; private set; }

    public bool IsUnlocked { get; private set; }

    public bool IsActive { get; private set; }    

    public void Setup(ColorScheme scheme)
    {
        Scheme = scheme;
        Debug.Log(Scheme.name);
        ballIconImage.sprite = scheme.ShopIconSprite;
        Id = scheme.Id;
        IsSelectedOnce = false;
        IsUnlocked = false;
        lockedObj.SetActive(true);
        IsActive = false;
        // With this debug setting on, the item counts as unlocked, so clicks select it.
        if(Core.DebugSettings.UnlockAllShopItems)
        {
            IsUnlocked = true;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsUnlocked)
        {
            SetActive();
        }
    }

    /// <summary>
    /// Unlock is applied before SetActive, so a saved active item is already marked unlocked when
    /// it is selected.
    /// </summary>
    public void LoadData(ShopItemSave data)
    {
        if (data.IsUnlocked)
        {
            Unlock(data.IsSelectedOnce);
        }

        if (data.IsActive)
        {
            SetActive();
        }
    }

    /// <summary>
    /// Unlocking with isSelectedOnce false shows the new-skin badge and asks the shop manager to
    /// recheck for new skins.
    /// </summary>
    public void Unlock(bool isSelectedOnce)
    {
        IsUnlocked = true;
        lockedObj.SetActive(false);
        IsSelectedOnce = isSelectedOnce;

        if (!isSelectedOnce)
        {
            badgeOfNewness.SetActive(true);
            Core.ShopManager.NewSkinTest();
        }
        else
        {
            badgeOfNewness.SetActive(false);
        }
    }

    private void SetActive()
    {
        IsActive = true;
        Core.ColorManager.SetColorScheme(Scheme, false);
        IsSelectedOnce = true;
        badgeOfNewness.SetActive(false);
        tickObject.SetActive(true);
        // UpdateShop is called after this item's flags are set, so at that point IsActive and
        // IsSelectedOnce already read true.
        Core.ShopManager.UpdateShop(this);
        Core.ShopManager.NewSkinTest();
    }

    public void SetNotActive()
    {
        IsActive = false;
        tickObject.SetActive(false);
    }
}
