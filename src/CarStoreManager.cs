/*
 * Runs the shop point for one car. While the player stands in its trigger, the buy button and
 * price are shown. Buy spends coins, appends carNum to the stored purchased-car list and swaps the
 * stand for the car's trigger. The list is stored through Data, and CarActivationController reads
 * it from there.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class CarStoreManager : MonoBehaviour {
    public GameObject btnBuy, pricePanel;
    public Text priceText;
    public GameObject triggerHandler, standHardle;
    public int price;
    public int carNum;
    public int[] purchasedCarList;
    public GameUI gameUI;

   

    SoundManger soundmanager;
    List<int> purcaseCarindexList = new List<int>();
    void Start() {
        soundmanager = FindObjectOfType<SoundManger>();
    }

   
    /// <summary>
    /// Runs on every physics step while the player is inside, so the button and price are shown
    /// again on each step.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Player") {
            btnBuy.SetActive(true);
            pricePanel.SetActive(true);
            priceText.text = price + string.Empty;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Player") {
            btnBuy.SetActive(false);
            pricePanel.SetActive(false);
            priceText.text = price + string.Empty;
        }
    }


    public void Buy() {
        // Only a price above the balance is refused. With 300 coins and a price of 300 the
        // purchase goes through and leaves 0.
        if (price > Data.Instance.GetCoins()) {
            soundmanager.BtnClickSound();
            return;
        }
        
        int c = Data.Instance.GetCoins();
        c -= price;
        Data.Instance.SetCoins(c);

        gameUI.panels.money.text = Data.Instance.GetCoins() + string.Empty;

        btnBuy.SetActive(false);
        pricePanel.SetActive(false);

        // The list is rebuilt from storage on each call, and carNum is appended without checking
        // whether it is already present.
        purcaseCarindexList =Data.Instance.GetPurchaseCarList().ToList();
        
        purcaseCarindexList.Add(carNum);

        Data.Instance.SetPurchasedCarList(purcaseCarindexList.ToArray());

        triggerHandler.SetActive(true);
        standHardle.SetActive(false);
        // Deactivating this object ends its trigger callbacks, so the shop point cannot be used
        // again.
        gameObject.SetActive(false);

        soundmanager.BtnClickSound();
    }
}
