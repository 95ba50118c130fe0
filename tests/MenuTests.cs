/*
 * Tests for the saved Data, the main menu and the selection panels, run in the same way as the
 * gameplay tests through the GameTest helpers. Saved progress lives in the file named by
 * PLAYERPREFS_FILE, so switching that variable switches the store being read. Purchases go through
 * Billing, whose answerPaid flag decides whether the store pays. Rewarded videos go through the
 * Advertisement and Vungle stubs, whose ready flags and result choose the path taken.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void DataKeepsProgressAcrossARestartAndDeleteDataClearsItsFourKeys()
    {
        Data.SetCoins(750);
        Data.SetGuns(2);
        Data.SetPurchasedItemList(new[] { 0, 2 });
        Data.SetPurchasedCarList(new[] { 0, 1 });
        Data.SetAmmo(40);
        Data.SetToutial(1);
        Data.SetMoneyReceivedOneTime(true);
        // Pointing PLAYERPREFS_FILE at another file shows the coins as 0, and pointing it back
        // shows 750 again, so progress is kept only in that file.
        string file = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file + ".other");
        Assert.Equal(0, Data.GetCoins());
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);

        Assert.Equal(750, Data.GetCoins());
        Assert.Equal(new[] { 0, 2 }, Data.GetPurchaseItemList());
        Assert.Equal(40, Data.getAmmo());
        Assert.True(Data.GetMoneyReceivedOneTime());

        // DeleteData returns coins, guns, the item list and ammo to their defaults. The tutorial
        // value (1) and the car list ({0, 1}) stay as saved.
        Data.DeleteData();
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(0, Data.GetGuns());
        Assert.Equal(new[] { 0 }, Data.GetPurchaseItemList());
        Assert.Equal(100, Data.getAmmo());
        Assert.Equal(1, Data.GetToutial());
        Assert.Equal(new[] { 0, 1 }, Data.GetPurchaseCarList());
    }

    [Fact]
    public void DefaultListsOwnItemCarAndMissionZero()
    {
        // A fresh save owns only item 0, car 0 and mission 0, and has 3 launcher rounds.
        Assert.Equal(new[] { 0 }, Data.GetPurchaseItemList());
        Assert.Equal(new[] { 0 }, Data.GetPurchaseCarList());
        Assert.Equal(new[] { 0 }, Data.GetUnlockMissionList());
        Assert.Equal(3, Data.getLuncherAmmo());
    }

    [Fact]
    public void MainMenuPromptsSettingsQualityVolumeLinksAndMusic()
    {
        Data.SetCoins(900);
        GlobalConstant.ammoCount = 40;
        Load("MainMenu");
        // Loading the main menu starts its music, seen in the output's sound line.
        Assert.Contains("Sound: MenuMusic on Music", Output);

        Run("click MainMenu BtnClick btnSetting");
        Assert.True(Active("SettingPanel"));
        Assert.False(Active("MainMenuPanel"));
        Run("click MainMenu BtnClick LowQuality");
        // LowQuality selects quality level 0 and HighQuality level 2.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        // The short wait lets the slider change reach the listener volume, which becomes 0.3.
        Run("click MainMenu BtnClick HighQuality", "set SoundBar Slider value 0.3", "wait 0.04");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(0.3f, AudioListener.volume);
        Run("click MainMenu BtnClick btnBackSetting");
        Assert.True(Active("MainMenuPanel"));

        Run("click MainMenu BtnClick btnRateUs", "click MainMenu BtnClick btnMoreGame");
        // The rate and more-games buttons only print their OpenURL lines, so the test checks the
        // output.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.citygame", Output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Output);

        // With saved progress present, Play first shows the lost-data panel. No keeps the 900
        // coins, and Yes wipes them to 0, resets ammo to 100 and opens character selection.
        Run("click MainMenu BtnClick btnPlay");
        Assert.True(Active("LostDataPanel"));
        Run("click MainMenu BtnClick btnNo");
        Assert.False(Active("LostDataPanel"));
        Assert.Equal(900, Data.GetCoins());
        Run("click MainMenu BtnClick btnPlay", "click MainMenu BtnClick btnYes");
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(100, GlobalConstant.ammoCount);
        Assert.True(Active("CharacterSelection"));
        Assert.False(Active("MainMenuPanel"));
    }

    [Fact]
    public void CharacterSelectionBrowsesBuysAtThePriceAndSelects()
    {
        Data.SetCoins(1000);
        Load("MainMenu");
        // Character button 2 shows Character3 and saves it as the current player at once. Its
        // price is 2000, but it offers no Buy button while no character is owned.
        Run("click MainMenu BtnClick PlayPrevious", "click CharacterSelection CharacterBtn 2");
        Assert.True(Active("Character3"));
        Assert.False(Active("Character1"));
        Assert.Equal(2, Data.GetPlayer());
        Assert.Equal("2000", Get<Text>("CharacterPriceText").text);
        Assert.False(Active("CharacterBuy"));
        Run("click CharacterSelection CharacterBtn 0", "click CharacterSelection nextButton", "click CharacterSelection nextButton");
        Assert.True(Active("CharacterPrice"));
        Assert.False(Active("CharacterBuy"));
        // With no character bought, only character 1 offers Buy, at 1000.
        Run("click CharacterSelection PreviousButton");
        Assert.True(Active("CharacterBuy"));
        Assert.Equal("1000", Get<Text>("CharacterPriceText").text);

        // Buying with exactly 1000 leaves 0 coins and records 1 as the purchased player count.
        Run("click CharacterSelection Buy");
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(1, Data.GetPurchasedPlayer());
        Assert.True(Active("CharacterSelect"));

        Run("click CharacterSelection nextButton", "click CharacterSelection PreviousButton", "click CharacterSelection nextButton");
        // With character 1 owned, character 2 offers Buy. At 1999, one short of its 2000 price,
        // the Buy shows the error panel, spends nothing and keeps the purchased count at 1.
        Data.SetCoins(1999);
        Run("click CharacterSelection Buy");
        Assert.True(Active("CharacterError"));
        Assert.Equal(1999, Data.GetCoins());
        Assert.Equal(1, Data.GetPurchasedPlayer());
        Run("click CharacterSelection CancelBtn");
        Assert.False(Active("CharacterError"));

        // Selecting goes back to the owned character 1 and moves on to vehicle selection.
        Run("click CharacterSelection PreviousButton", "click CharacterSelection SelectBtn");
        Assert.Equal(1, Data.GetPlayer());
        Assert.True(Active("VehicleSelection"));
        Assert.False(Active("CharacterSelection"));
    }

    [Fact]
    public void VehicleSelectionPicksBuysSelectsGoesBackAndUnlocksAll()
    {
        Data.SetCoins(2000);
        Load("MainMenu");
        Run("click MainMenu BtnClick PlayPrevious", "click CharacterSelection SelectBtn", "click VehicleSelection VehicleBtn 2");
        // 2999 coins are not enough for vehicle 2, so the error panel shows.
        Data.SetCoins(2999);
        Run("click VehicleSelection Buy");
        Assert.True(Active("VehicleError"));
        Data.SetCoins(1500);
        Run("click VehicleSelection CancelBtn", "click VehicleSelection VehicleBtn 1");
        Assert.Equal("1500", Get<Text>("VehiclePriceText").text);
        // Vehicle 1 costs exactly 1500, which leaves 0 coins. It is added to the car list, and its
        // model (Vehicle2) moves to the display position.
        Run("click VehicleSelection Buy");
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.GetPurchaseCarList());
        Assert.Equal(Find("VehiclePos").transform.position, Find("Vehicle2").transform.position);

        Run("click VehicleSelection SelectBtn");
        Assert.Equal(1, GlobalConstant.selectCarIndex);
        Assert.True(Active("ModeSelection"));

        // Going back twice returns to character selection and turns its camera back on.
        Run("click ModeSelection BtnClick btnBack", "click VehicleSelection BtnBack");
        Assert.True(Active("CharacterSelection"));
        Assert.True(Active("CharacterCamera"));
    }

    [Theory]
    [InlineData("DrivingMode", true, false, false)]
    [InlineData("ShootingMode", false, true, false)]
    public void ModeSelectionSetsOneModeAndLoadsTheLoadingScene(string mode, bool driving, bool shooting, bool challenge)
    {
        Load("MainMenu");
        Run("click MainMenu BtnClick PlayPrevious", "click CharacterSelection SelectBtn", "click VehicleSelection SelectBtn",
            "click ModeSelection ModeBtnClick " + mode);
        // Each mode button sets its own mode flag, leaves the others false and loads the loading
        // scene.
        Assert.Equal((driving, shooting, challenge), (GlobalConstant.isDrivingMode, GlobalConstant.isShootingMode, GlobalConstant.isChallangesMode));
        Assert.Equal("LoadingScene", Host.SceneName);
    }

    [Fact]
    public void ChallengeOpensLockedMissionsWithObjectivesAndStartsTheChosenOne()
    {
        Load("MainMenu");
        Run("click MainMenu BtnClick PlayPrevious", "click CharacterSelection SelectBtn", "click VehicleSelection SelectBtn",
            "click ModeSelection ModeBtnClick Challange");
        Assert.True(GlobalConstant.isChallangesMode);
        Assert.True(Active("ChallengeSelection"));
        // The short wait lets the level buttons take their locked or unlocked state.
        Run("wait 0.02");
        Assert.True(Get<Button>("Mission1").interactable);
        Assert.False(Get<Button>("Mission2").interactable);
        Assert.True(Active("Lock2"));

        // A click through the command runner is refused, because the Mission2 button is not
        // interactable.
        Run("click ChallengeSelection levelBtnClick 1");
        Assert.Contains("not shown or not interactable", Output);
        // Calling the handler directly still selects level 1 and shows its objective, but hides
        // Start and shows the lock image.
        Get<LevelSelectionController>("ChallengeSelection").levelBtnClick(1);
        Assert.Equal(1, GlobalConstant.currentLevel);
        Assert.StartsWith("Case#2", Get<Text>("MissionObjective").text);
        Assert.False(Active("StartButton"));
        Assert.True(Active("LockMissionImage"));

        Run("click ChallengeSelection BtnBack");
        Assert.True(Active("ModeSelection"));
        Assert.False(Find("ChallengeSelection").activeSelf);

        Billing.answerPaid = true;
        // A paid unlock-all makes every mission interactable and hides its own button. Start then
        // sets the chosen level's kill target and loads the loading scene.
        Run("click ModeSelection ModeBtnClick Challange", "click ChallengeSelection InAppUnlockAllMissionBtn", "click ChallengeSelection levelBtnClick 2");
        Assert.True(Get<Button>("Mission8").interactable);
        Assert.False(Active("UnlockAllMissions"));
        Run("click ChallengeSelection btnStart");
        Assert.Equal(Scenes.MissionKills[2], GlobalConstant.targetKill);
        Assert.Equal(2, GlobalConstant.currentLevel);
        Assert.Equal("LoadingScene", Host.SceneName);
    }

    /// <summary>
    /// One command for each purchase button. The first is remove-ads, and the other four are
    /// unlocks.
    /// </summary>
    static readonly string[] PurchaseButtons =
    {
        "click MainMenu BtnClick RemoveAds", "click MainMenu BtnClick BtnUnlockAll",
        "click CharacterSelection UnlockAll", "click VehicleSelection UnlockAllCarBtn", "click ChallengeSelection InAppUnlockAllMissionBtn",
    };

    /// <summary>
    /// The selection panels start hidden, so they are switched on and given a frame before their
    /// buttons are clicked.
    /// </summary>
    static void OpenEveryPurchaseButton()
    {
        Load("MainMenu");
        foreach (string panel in new[] { "CharacterSelection", "VehicleSelection", "ChallengeSelection" })
            Find(panel).SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void PurchasesAreRefusedByTheStoreAndGrantNothing()
    {
        OpenEveryPurchaseButton();
        Run(PurchaseButtons);
        // All five buttons reach the store, which refuses each one, and no unlock is granted.
        Assert.Equal(5, Output.Split('\n').Count(l => l.Contains("unpaid, purchase failed")));
        Assert.Equal(0, Data.GetPurchasedPlayer());
        Assert.Equal(new[] { 0 }, Data.GetPurchaseCarList());
        Assert.Equal(new[] { 0 }, Data.GetUnlockMissionList());
        Assert.True(Active("UnlockAllCharacters"));
    }

    [Fact]
    public void APaidPurchaseGrantsItsUnlock()
    {
        Billing.answerPaid = true;
        OpenEveryPurchaseButton();
        // The remove-ads button is left out, so only the four unlocks are bought.
        Run(PurchaseButtons.Skip(1).ToArray());
        Run("wait 0.02");
        // The paid unlocks give all characters (count 3), cars 0 to 2 and missions 0 to 9.
        Assert.Equal(3, Data.GetPurchasedPlayer());
        Assert.False(Find("UnlockAllCharacters").activeSelf);
        Assert.Equal(new[] { 0, 1, 2 }, Data.GetPurchaseCarList());
        Assert.Equal(Enumerable.Range(0, 10), Data.GetUnlockMissionList());
        Assert.True(Get<Button>("Mission8").interactable);
    }

    [Fact]
    public void RewardedVideosPayCoinsInTheMenusAndAmmoInTheWeaponShop()
    {
        OpenEveryPurchaseButton();
        // A video watched in a selection panel pays rewardCoins and sets watchVideo to 5. The
        // second video doubles the coins.
        Run("click CharacterSelection BtnWatchVideo");
        Assert.Equal(InAppsData.rewardCoins, Data.GetCoins());
        Assert.Equal(5, GlobalConstant.watchVideo);
        Run("click VehicleSelection BtnWatchVideo");
        Assert.Equal(2 * InAppsData.rewardCoins, Data.GetCoins());

        Mission(0);
        // In the weapon shop the video panel replaces the gun store. A finished video adds
        // rewardAmmo to the 100 starting rounds and returns to the store.
        Run("click Store GunsResetPostion", "click Store WatchVideo");
        Assert.True(Active("WatchVideoPanel"));
        Assert.False(Active("GunStore"));
        Run("click VideoAdsController ShowRewardedAd");
        Assert.Equal(100 + InAppsData.rewardAmmo, GlobalConstant.ammoCount);
        Assert.True(Active("GunStore"));
        Assert.False(Active("WatchVideoPanel"));
        Assert.False(GlobalConstant.isGunStor);
    }

    [Fact]
    public void OnlyAFinishedVideoPaysAndVungleMutesAndPauses()
    {
        // A skipped video pays nothing.
        Advertisement.result = ShowResult.Skipped;
        VideoAdsController.ShowRewardedAd();
        Assert.Equal(0, Data.GetCoins());

        // With no ad ready, time is not paused.
        Advertisement.ready = false;
        VideoAdsController.ShowRewardedAd();
        Assert.Equal(1f, Time.timeScale);

        // With only Vungle ready, the ad is marked as showing and time and sound are paused (both
        // set to 0). No coins are paid yet.
        Vungle.ready = true;
        VideoAdsController.ShowRewardedAd();
        Assert.True(VungleScript.rewardedAd && AppController.adShowing);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, Data.GetCoins());
    }
}
