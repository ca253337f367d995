/*
 * Exposes inspector-set debug switches as read-only properties for other code to query: one bullet
 * per floor, unlocking all shop items, a one-gem chest cost, ignoring no-ads, and jumping to a
 * chosen level.
 */
using UnityEngine;

public class DebugSettings : MonoBehaviour {
    public bool OneBulletPerFloor { get { return _oneBulletPerFloor; } }
    public bool UnlockAllShopItems { get { return _unlockAllShopItems; } }
    public bool ChestCostIs1Gem { get { return _chestCostIs1Gem; } }
    public bool IgnoreNoAds { get { return _ignoreNoAds; } }
    public bool JumpToLevel { get { return _jumpToLevel; } }
    public int LevelToJumpTo { get { return _levelToJumpTo; } }

    [SerializeField] private bool _oneBulletPerFloor;
    [SerializeField] private bool _unlockAllShopItems;
    [SerializeField] private bool _chestCostIs1Gem;
    [SerializeField] private bool _ignoreNoAds;

    [SerializeField] private bool _jumpToLevel;
    [SerializeField] private int _levelToJumpTo;
}
