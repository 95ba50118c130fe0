/// <summary>
/// Rewards of a finished rewarded video: ammo when the weapon shop asked for it, coins otherwise.
/// </summary>
public static class InAppsData
{
    public const int rewardAmmo = 100;
    public const int rewardCoins = 500;

    public static void RewardedAdWatched()
    {
        if (GlobalConstant.isGunStor)
        {
            GlobalConstant.ammoCount += rewardAmmo;
            GlobalConstant.isGunStor = false;
        }
        else
        {
            Data.Instance.SetCoins(Data.Instance.GetCoins() + rewardCoins);
        }
    }
}
