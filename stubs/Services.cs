// Stand-ins for the ad and billing services; they show no video and take no money.
// - Unity Ads (UnityEngine.Advertisements): ready, and reports Finished at once.
// - AppLovin and Vungle: no ad ready.
// - Billing, the app store behind MyIAPManager: answers every purchase unpaid.
// Only a test's own call may set another answer (the fields are internal to the tests).
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool ready = true;
        internal static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}

public static class AppLovin
{
    internal static bool ready;
    public static bool IsIncentInterstitialReady() => ready;
    public static void ShowRewardedInterstitial() => Debug.Log("AppLovin rewarded interstitial shown");
}

public static class Vungle
{
    internal static bool ready;
    public static bool isAdvertAvailable(string placementID) => ready;
    public static void playAd(string placementID) => Debug.Log("Vungle ad played: " + placementID);
}

public static class Billing
{
    internal static bool answerPaid;

    /// <summary>Asks the store to charge for a product; true when it was paid.</summary>
    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + (answerPaid ? " paid" : " unpaid, purchase failed"));
        return answerPaid;
    }
}
