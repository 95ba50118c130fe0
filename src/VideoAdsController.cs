/*
 * Static helper that shows a rewarded video from the first ready network, trying Unity Ads, then
 * AppLovin, then Vungle. It grants the reward through InAppsData only when a Unity ad finishes.
 */
using UnityEngine;

public static class VideoAdsController
{
    public static void ShowRewardedAd()
	{
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {

            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            // Unlike the Vungle path in VehicleSelection, this one also freezes game time by
            // setting timeScale to 0 while muting audio.
            Time.timeScale = 0;
            AudioListener.volume = 0;


        }
    }

    static void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                // Skipped and failed results grant nothing.
                InAppsData.RewardedAdWatched();
                Debug.Log("The ad was successfully shown.");
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
