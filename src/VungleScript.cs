using UnityEngine;

/// <summary>
/// Vungle placement and whether the ad being shown is a rewarded one.
/// </summary>
public class VungleScript : MonoBehaviour
{
    public static string vunglePlacementID = "REWARDED";
    public static bool rewardedAd;
}
