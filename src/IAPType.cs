/// <summary>
/// The product a Btn_BuyGems button buys.
/// </summary>
public enum IAPType { SmallGems, MediumGems, LargeGems, NoAds }
