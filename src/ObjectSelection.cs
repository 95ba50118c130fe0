/*
 * Runs character selection in the menu. The next, previous and direct buttons show one character
 * model, move the menu camera to the matching point and save the choice as the player. Characters
 * are owned in order up to the saved purchased index, and only the next unowned one can be bought
 * with coins. Rewarded ads are tried through Unity Ads first and then two other ad SDKs. The
 * select button hands over to vehicle selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ObjectSelection : MonoBehaviour
{

    public GameObject[] character;
    /// <summary>
    /// Coin prices by character index, parallel to character and camePosList.
    /// </summary>
    public int[] price;
    /// <summary>
    /// Index of the character on show, kept between 0 and the last character by the navigation
    /// methods.
    /// </summary>
    int index;
    public GameObject BtnNext;
    public GameObject BtnPrevious;
    public GameObject errorPannel;
    public GameObject buyButton;
    public GameObject pricePannel;
    public GameObject selectButton;
    public GameObject modePannel;
    public GameObject characterSlection;
    public Image loadingbar;
    public Text totalCoins;
    public Text priceText;
    SoundManger soundManager;
    int t_Coins;
    public Transform[] camePosList;
    public MainMenuCamera mainMenuCamera;
    MyIAPManager inAppScript;
    public GameObject charaterSelectionCamera;
    public GameObject vehicleSelectionCamera;
    public GameObject vehicleSelectionPannel;
    bool isLoading;
    public GameObject UnloackAllbutton;

    // Start is called before the first frame update
    void Start()
    {
        Data.Instance.SetPlayer(0);
        t_Coins = Data.Instance.GetCoins();
        totalCoins.text = Data.Instance.GetCoins() + "";
        soundManager = FindObjectOfType<SoundManger>();
        mainMenuCamera.target = camePosList[0];
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
    }

    /// <summary>
    /// Puts the view back on the first character with the select button showing. The character
    /// objects themselves are not toggled here.
    /// </summary>
    public void ResetCameraPos()
    {
        mainMenuCamera.target = camePosList[0];
        Data.Instance.SetPlayer(0);
        t_Coins = Data.Instance.GetCoins();
        totalCoins.text = Data.Instance.GetCoins() + "";
        buyButton.SetActive(false);
        pricePannel.SetActive(false);
        selectButton.SetActive(true);
        index = 0;
        print(Data.Instance.GetPlayer());
        print(Data.Instance.GetPurchasedPlayer());
    }



    public void CharacterBtn(int IndexNum)
    {

        index = IndexNum;
        if (IndexNum > character.Length - 1)
        {
            IndexNum = character.Length - 1;
            return;
        }
        mainMenuCamera.target = camePosList[IndexNum];
        for (int i = 0; i <= character.Length - 1; i++)
        {
            character[i].SetActive(false);
        }

        character[IndexNum].SetActive(true);
        Data.Instance.SetPlayer(IndexNum);
        // Characters 0 up to the purchased index are owned. With purchased index 1, character 2
        // shows its price and the buy button, while character 3 shows only its price because
        // buying skips no character.
        if (IndexNum <= Data.Instance.GetPurchasedPlayer())
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(IndexNum == Data.Instance.GetPurchasedPlayer() + 1);
            pricePannel.SetActive(true);
            selectButton.SetActive(false);
            priceText.text = price[IndexNum] + "";
        }
        soundManager.BtnClickSound();

    }
    public void nextButton()
    {
        index++;
        // With four characters, index 3 plus one is 4. That is clamped back to 3 and the method
        // returns with the view unchanged.
        if (index > character.Length - 1)
        {
            index = character.Length - 1;
            return;
        }
        mainMenuCamera.target = camePosList[index];
        for (int i = 0; i <= character.Length - 1; i++)
        {
            character[i].SetActive(false);
        }

        character[index].SetActive(true);
        Data.Instance.SetPlayer(index);
        if (index <= Data.Instance.GetPurchasedPlayer())
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(index == Data.Instance.GetPurchasedPlayer() + 1);
            pricePannel.SetActive(true);
            selectButton.SetActive(false);
            priceText.text = price[index] + "";
        }
        soundManager.BtnClickSound();
    }
    public void PreviousButton()
    {
        index--;
        // At the first character the step back is undone and nothing changes.
        if (index < 0)
        {
            index = 0;
            return;
        }
        mainMenuCamera.target = camePosList[index];
        for (int i = 0; i <= character.Length - 1; i++)
        {
            character[i].SetActive(false);
        }
        character[index].SetActive(true);
        Data.Instance.SetPlayer(index);
        print(Data.Instance.GetPlayer() + "PlayerIndex");
        if (index <= Data.Instance.GetPurchasedPlayer())
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            buyButton.SetActive(index == Data.Instance.GetPurchasedPlayer() + 1);
            pricePannel.SetActive(true);
            selectButton.SetActive(false);
            priceText.text = price[index] + "";
        }
        soundManager.BtnClickSound();
    }
    /// <summary>
    /// Reachable through the buy button, which shows only for the character right after the last
    /// owned one. Raising the purchased index by one therefore marks exactly the shown character as
    /// owned.
    /// </summary>
    public void Buy()
    {
        // Coins at least equal to the price are enough; with 500 coins a 500 price is bought.
        if (price[index] > Data.Instance.GetCoins())
        {
            errorPannel.SetActive(true);
        }
        else
        {
            int t_PuchasedPlayer = Data.Instance.GetPurchasedPlayer();
            t_PuchasedPlayer = t_PuchasedPlayer + 1;
            Data.Instance.SetPurchasedPlayer(t_PuchasedPlayer);

            int t_Coin = Data.Instance.GetCoins();
            // Example: 1200 coins and a price of 500 leave 700 saved coins.
            t_Coin = t_Coin - price[index];
            Data.Instance.SetCoins(t_Coin);
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
            selectButton.SetActive(true);
        }
        soundManager.BtnClickSound();
    }
    void Update()
    {
        // Once the purchased index reaches 3, the unlock-all button is hidden.
        if (Data.Instance.GetPurchasedPlayer()==3)
        {
            UnloackAllbutton.SetActive(false);
        }
        // Refreshing every frame shows coin changes made by purchases or rewards elsewhere.
        totalCoins.text = Data.Instance.GetCoins() + "";
        if (isLoading)
        {
            loadingbar.fillAmount = loadingbar.fillAmount + 0.01f;
        }
        if (loadingbar.fillAmount >= 0.90f)
        {
            isLoading = false;
        }
    }

    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();

    }

    public void WatchVideo()
    {

    }

    public void SelectBtn()
    {
        // Swaps both the panel and the camera from character selection to vehicle selection.
        vehicleSelectionPannel.SetActive(true);
        vehicleSelectionCamera.SetActive(true);
        charaterSelectionCamera.SetActive(false);
        characterSlection.SetActive(false);
        soundManager.BtnClickSound();
    }

    public void BtnWatchVideo()
    {
         ShowRewardedAd();

        // Set right after the ad request, whether or not any provider had an ad ready.
        GlobalConstant.watchVideo = 5;
        soundManager.BtnClickSound();
    }


    /// <summary>
    /// Providers are tried in a fixed order and at most one ad is shown. When none is ready,
    /// nothing happens.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            // This provider's path mutes all audio and marks a rewarded ad as showing through
            // static flags.
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0;
        }
    }



    /// <summary>
    /// Only Unity Ads results arrive here. A finished ad grants the reward through InAppsData;
    /// skipped or failed ones give nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                InAppsData.RewardedAdWatched();
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void UnlockAll()
    {
        // Buys the same product entry 5 as the main menu's unlock-all button.
        inAppScript.BuyProductID(MyIAPManager.purchaseIDController[5].purchaseID, 0);
        soundManager.BtnClickSound();
    }
}
