/*
 * Runs the vehicle shop screen. VehicleBtn shows one model at activePos and switches between buy
 * and select buttons depending on whether its index is in the saved car list. Buy spends coins to
 * add the car, and SelectBtn stores the choice in GlobalConstant.selectCarIndex before opening the
 * mode panel. UnlockAllCars adds every missing index, and the unlock-all button hides once the
 * list is as long as vehicleModel. Rewarded videos try Unity Ads, then AppLovin, then Vungle, and
 * UnlockAllCarBtn starts an in-app purchase.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

     public GameObject[] vehicleModel;
     public int[] price;
    private int index;
    public GameObject errorPannel, buyButton, pricePannel, selectButton, modePannel, vehiclelSlectionPannel,
        characterSelectionPannel, unlockAllBtn;
    public Text totalCoins,priceText;
    private SoundManger soundManager;
    private int t_Coins;

    public GameObject charaterSelectionCamera, vehicleSelectionCamera;
    MyIAPManager inAppScript;

    /// <summary>
    /// Cached copy of the saved car list; Update compares its length with vehicleModel to hide the
    /// unlock-all button.
    /// </summary>
    int[] purchasedCarList;
    public Transform activePos;

    bool isLoading;
    private List<int> purcaseCarindexList = new List<int>();

    // Use this for initialization
    void Start () {
        purchasedCarList = Data.Instance.GetPurchaseCarList();
        t_Coins = Data.Instance.GetCoins();
        totalCoins.text = Data.Instance.GetCoins() + "";
        soundManager = FindObjectOfType<SoundManger>();
        // Needs a GameObject named MyIAPManager that carries this component in the scene.
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();

        if (purchasedCarList.Length >= vehicleModel.Length)
        {
            unlockAllBtn.SetActive(false);
        }

        }

    public void UnlockAllCars()
    {
        // Reloads the saved list for each index so a car added earlier in the loop is seen; only
        // missing indices are appended, so no duplicates are added.
        for(int i=0; i<vehicleModel.Length;i++)
        {
            purchasedCarList = Data.Instance.GetPurchaseCarList();
            int isAlreadyPurchased = Array.IndexOf(purchasedCarList, i);

            if (isAlreadyPurchased==-1)
            {
                
                purcaseCarindexList = Data.Instance.GetPurchaseCarList().ToList();

                purcaseCarindexList.Add(i);

                Data.Instance.SetPurchasedCarList(purcaseCarindexList.ToArray());
                

                buyButton.SetActive(false);
                pricePannel.SetActive(false);
                selectButton.SetActive(true);
            }
            unlockAllBtn.SetActive(false);
        }
    }

    public void VehicleBtn(int IndexNum)
    {
        index=IndexNum;
        // Indices past the last model return without changing the display.
        if (IndexNum > vehicleModel.Length - 1)
        {
            IndexNum = vehicleModel.Length - 1;
            return;
        }

        // Hides all models so only the chosen one is visible, then moves it to activePos.
        for (int i=0;i<=vehicleModel.Length-1;i++)
        {
            vehicleModel[i].SetActive(false);
        }

        vehicleModel[IndexNum].SetActive(true);
        vehicleModel[IndexNum].transform.position = activePos.position;

        purchasedCarList = Data.Instance.GetPurchaseCarList();
        int isAlreadyPurchased = Array.IndexOf(purchasedCarList, IndexNum);

        // If the car is not owned, the price and buy button are shown; if it is owned, the select
        // button is shown instead.
        if (isAlreadyPurchased==-1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            selectButton.SetActive(false); 
            priceText.text = price[IndexNum] + "";
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }

        soundManager.BtnClickSound();
    }

    public void Buy()
    {
        // Like the weapon shop, coins equal to the price are enough.
        if (price[index] > Data.Instance.GetCoins())
        {
            errorPannel.SetActive(true);
        }
        else
        {

            // The car list is saved first; then coins are deducted and the buttons switch to
            // select.
            purcaseCarindexList = Data.Instance.GetPurchaseCarList().ToList();
            purcaseCarindexList.Add(index);
            Data.Instance.SetPurchasedCarList(purcaseCarindexList.ToArray());

            int t_Coins = Data.Instance.GetCoins();
            t_Coins -= price[index];
            Data.Instance.SetCoins(t_Coins);
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
           
        }
        totalCoins.text = Data.Instance.GetCoins() + "";
        soundManager.BtnClickSound();
    }

    private void Update()
    {
        if (purchasedCarList.Length >= vehicleModel.Length)
        {
            unlockAllBtn.SetActive(false);
        }

        totalCoins.text = Data.Instance.GetCoins() + "";
    }

    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();
    }

    public void SelectBtn()
    {
        modePannel.SetActive(true);
        vehiclelSlectionPannel.SetActive(false);
        soundManager.BtnClickSound();
        // Records the index last passed to VehicleBtn as the chosen car.
        GlobalConstant.selectCarIndex = index;
    }

    public void BtnBack()
    {
        vehiclelSlectionPannel.SetActive(false);
        characterSelectionPannel.SetActive(true);
        vehicleSelectionCamera.SetActive(false);
        charaterSelectionCamera.SetActive(true);
    }

    public void BtnWatchVideo()
    {
        ShowRewardedAd();
        // Set right after the ad call rather than in the result callback, so it is set whether or
        // not an ad is shown.
        GlobalConstant.watchVideo = 5;
       
        soundManager.BtnClickSound();
    }
    public void ShowRewardedAd()
    {
        // Tries each ad network in order and shows the first one that is ready; if none is ready,
        // nothing happens.
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine. Advertisements.Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {

            // For Vungle, the shared flags mark a rewarded ad as showing and global audio is
            // muted.
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0;
        }
    }

    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                // Only a finished Unity ad grants the reward; skipped or failed results are only
                // logged.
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

    public void UnlockAllCarBtn()
    {
        // Buys the product stored in slot 7 of the IAP controller list.
        inAppScript.BuyProductID(MyIAPManager.purchaseIDController[7].purchaseID, 0);
        soundManager.BtnClickSound();
    }

}
