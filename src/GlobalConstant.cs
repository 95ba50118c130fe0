/// <summary>
/// Flags and values shared by the scripts across scenes: the chosen mode, mission and car, mission
/// progress, ammo and the player's state.
/// </summary>
public static class GlobalConstant
{
    public static bool isDrivingMode;
    public static bool isShootingMode;
    public static bool isChallangesMode;

    public static int currentLevel;
    public static int selectCarIndex;
    public static float timelevel;
    public static int targetKill;
    public static int totalKill;
    public static float enemyHealth;

    // Ammo is kept in Data, so it survives a restart and DeleteData puts it back to the start.
    public static int ammoCount { get { return Data.Instance.getAmmo(); } set { Data.Instance.SetAmmo(value); } }
    public static int watchVideo;
    public static bool isGunStor;
    public static bool isbuyItem;
    public static bool isOnGunShopingPoint;
    public static bool isShootControlOn;

    public static bool isGameOver;
    public static bool isAttack;
    public static bool isSwmming;
    public static bool isWalkOnWater;
    public static bool isguide;
    public static bool runOnFire;
    public static bool policeManActive;

    public static bool isPowerShifting;
    public static bool isHeliPowerShifting;
    public static bool isHeliBoostOn;
}
