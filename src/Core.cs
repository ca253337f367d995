/*
 * Acts as a scene-wide service locator: on Awake it looks up each manager component with
 * FindObjectOfType and stores it in a static field, and the rest of the code reaches those
 * managers through Core. A field stays null if no active object of that type is in the scene.
 * Other components reading these fields in their own Awake can see nulls, since Unity does not
 * order Awake calls between objects unless script execution order is set. From Start onward, the
 * scene's Awake calls have all run, so the fields are filled.
 */
using UnityEngine;

public class Core : MonoBehaviour
{
    public static AdManager AdManager;
    public static AnalyticsManager AnalyticsManager;
    public static BulletManager BulletManager;
    public static ColorManager ColorManager;
    public static CylinderManager CylinderManager;
    public static DebugSettings DebugSettings;
    public static FacebookManager FacebookManager;
    public static GameFlow GameFlow;
    public static GemManager GemManager;
    public static GDPR GDPR;
    public static LeaderboardManager LeaderboardManager;
    public static Lives Lives;
    public static IAPProducts IAPProducts;
    public static InterstitialVideos InterstitialVideos;
    public static PaintGun PaintGun;
    public static PlayerInput PlayerInput;
    public static PlayerStats PlayerStats;
    public static Pooling Pooling;
    public static Purchaser Purchaser;
    public static RatingManager RatingManager;
    public static SaveLoad SaveLoad;
    public static Scoring Scoring;
    public static ScreenManager ScreenManager;
    public static ShopManager ShopManager;
    public static SpinManager SpinManager;
    public static TutorialManager TutorialManager;

    private void Awake()
    {
        // FindObjectOfType returns the first active object it finds, so if a scene holds two of
        // one manager, the other is never referenced.
        AdManager = (AdManager)FindObjectOfType(typeof(AdManager));
        AnalyticsManager = (AnalyticsManager)FindObjectOfType(typeof(AnalyticsManager));
        BulletManager = (BulletManager)FindObjectOfType(typeof(BulletManager));
        ColorManager = (ColorManager)FindObjectOfType(typeof(ColorManager));
        CylinderManager = (CylinderManager)FindObjectOfType(typeof(CylinderManager));
        DebugSettings = (DebugSettings)FindObjectOfType(typeof(DebugSettings));
        FacebookManager = (FacebookManager)FindObjectOfType(typeof(FacebookManager));
        GameFlow = (GameFlow)FindObjectOfType(typeof(GameFlow));
        GemManager = (GemManager)FindObjectOfType(typeof(GemManager));
        GDPR = (GDPR)FindObjectOfType(typeof(GDPR));
        LeaderboardManager = (LeaderboardManager)FindObjectOfType(typeof(LeaderboardManager));
        Lives = (Lives)FindObjectOfType(typeof(Lives));
        IAPProducts = (IAPProducts)FindObjectOfType(typeof(IAPProducts));
        InterstitialVideos = (InterstitialVideos)FindObjectOfType(typeof(InterstitialVideos));
        PaintGun = (PaintGun)FindObjectOfType(typeof(PaintGun));
        PlayerInput = (PlayerInput)FindObjectOfType(typeof(PlayerInput));
        PlayerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
        Pooling = (Pooling)FindObjectOfType(typeof(Pooling));
        Purchaser = (Purchaser)FindObjectOfType(typeof(Purchaser));
        RatingManager = (RatingManager)FindObjectOfType(typeof(RatingManager));
        SaveLoad = (SaveLoad)FindObjectOfType(typeof(SaveLoad));
        Scoring = (Scoring)FindObjectOfType(typeof(Scoring));
        ScreenManager = (ScreenManager)FindObjectOfType(typeof(ScreenManager));
        ShopManager = (ShopManager)FindObjectOfType(typeof(ShopManager));
        SpinManager = (SpinManager)FindObjectOfType(typeof(SpinManager));
        TutorialManager = (TutorialManager)FindObjectOfType(typeof(TutorialManager));
    }
}
