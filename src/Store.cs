/*
 * Drives the in-game weapon shop. The next and previous buttons step an index over Items, return
 * every model to its rest slot, and show the price and buy button only when the index is missing
 * from the saved purchase list. Update spins the selected model and eases it toward targetPos
 * while refreshing the coin, name and ammo text. Buy deducts coins and either adds ammo for
 * indices above 4 or records a gun, then updates the WeaponController and touch zones.
 * GunsResetPostion opens the shop at index 0, and Close restores the main camera and controls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using HWRWeaponSystem;

public class Store : MonoBehaviour {

    /// <summary>
    /// ItemName, price and sprit_Detail are read with the same index as Items, so each needs at
    /// least Items.Length entries; ItemsPos is matched to Items slot by slot.
    /// </summary>
    public GameObject[] Items;
    public string[] ItemName;
    public int[] price;
    public Transform[] ItemsPos;
    public Sprite[] sprit_Detail;
    public float frontGunrange = 10;
    /// <summary>
    /// Currently shown item; the navigation buttons keep it between 0 and Items.Length - 1.
    /// </summary>
    private int index;
    public GameObject BtnNext, BtnPrevious, errorPannel, buyButton, pricePannel;
    public Text totalCoins, priceText;
    public Transform targetPos;
    public List<int> purcaseItemindexList = new List<int>();
    private SoundManger soundManager;
    public GameObject MainCamera, weaponCamera, weaponMenu, MainControl;
    public TouchController touchControl;
   



    public WeaponController weaponController;
    public int[] purchasedItemList;

    public Text item_name, ammo;
    
    public Image imageDetail;
    private SoundManger soundmanager;
    public GameObject WatchVideoPannel,gunStor;
    public GameUI gameUI;

   

    // Use this for initialization
    void Start () {
        soundmanager = FindObjectOfType<SoundManger>();
        item_name.text = ItemName[0];

        imageDetail.sprite = sprit_Detail[0];




       GlobalConstant.isbuyItem = false;

        purcaseItemindexList = Data.Instance.GetPurchaseItemList().ToList();

        totalCoins.text = Data.Instance.GetCoins() + "";
        soundManager = FindObjectOfType<SoundManger>();
    }
	
    public void nextButton()
    {
        // Increments and then clamps: at the last item the index is pulled back and the method
        // returns with no click sound or UI refresh.
        index++;
        if(index>( Items.Length-1))
        {
            index = Items.Length-1;
            return;
        }

        imageDetail.sprite = sprit_Detail[index];

        print(index);
        // Returns every model, including the one Update moved to targetPos, to its rest slot
        // before the new one is brought forward.
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }
        purchasedItemList = Data.Instance.GetPurchaseItemList();
        // IndexOf gives -1 when the item is not owned, which shows the price and the buy button.
        int isAlreadyPurchased = Array.IndexOf(purchasedItemList, index);
       
        if (isAlreadyPurchased == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            priceText.text = price[index] + "";
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
        }

        soundManager.BtnClickSound();

    }

    public void PreviousButton()
    {
        index--;
        if (index<0)
        {
            index = 0;
            return;
        }

        imageDetail.sprite = sprit_Detail[index];

        print(index);
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }


        print(Data.Instance.GetPlayer() + "PlayerIndex");
        purchasedItemList = Data.Instance.GetPurchaseItemList();

        int isPurchased = Array.IndexOf(purchasedItemList, index);
      
        if (isPurchased == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            priceText.text = price[index] + "";
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
        }
        soundManager.BtnClickSound();

    }

 

    // Update is called once per frame
    void Update () {
        Items[index].transform.Rotate(Vector3.down * Time.deltaTime * 20);
        totalCoins.text = Data.Instance.GetCoins() + "";

        item_name.text = ItemName[index];

        ammo.text = GlobalConstant.ammoCount+"";
      
        // A Lerp factor of deltaTime * 5 covers a fraction of the remaining distance each frame,
        // so the item slows as it nears targetPos.
        Items[index].transform.position = Vector3.Lerp(Items[index].transform.position, targetPos.transform.position, Time.deltaTime* 5);

    }

    public void Buy()
    {
        
        // Paying exactly the price is allowed; only a shortfall opens the error panel.
        if (price[index] > Data.Instance.GetCoins())
        {
            errorPannel.SetActive(true);
        }
        else
        {
            int t_Coins = Data.Instance.GetCoins();
            t_Coins -= price[index];
            Data.Instance.SetCoins(t_Coins);
            gameUI.panels.money.text = Data.Instance.GetCoins()+"";
            // Indices 5, 6 and 7 are ammo packs adding 100, 500 and 1000 rounds; they are not
            // saved as purchases, so their buy button stays visible for repeat buys.
            if (index > 4)
            {

                if (index == 5)
                {
                    GlobalConstant.ammoCount += 100;
                }
                else if (index == 6)
                {
                    GlobalConstant.ammoCount += 500;
                }
                else if (index == 7)
                {
                    GlobalConstant.ammoCount += 1000;
                }

                // With no guns owned yet, buying ammo still enables touch zone 2.
                if (purcaseItemindexList.Count <= 0)
                {
                    touchControl.touchZones[2].disableGui = false;
                    touchControl.touchZones[2].enableGetButton = true;
                }

            }
            else
           { 

                buyButton.SetActive(false);
                pricePannel.SetActive(false);
                // Guns 0 to 4 are saved through SetGuns and appended to the stored purchase list,
                // which is reloaded first so the append builds on the saved state.
                Data.Instance.SetGuns(index);

                touchControl.touchZones[2].disableGui = false;
                touchControl.touchZones[2].enableGetButton = true;

                purcaseItemindexList = Data.Instance.GetPurchaseItemList().ToList();
                purcaseItemindexList.Add(index);
                Data.Instance.SetPurchasedItemList(purcaseItemindexList.ToArray());

                GlobalConstant.isbuyItem = true;
               

                purchasedItemList = Data.Instance.GetPurchaseItemList();
                weaponController.purchaseWeaponList = Data.Instance.GetPurchaseItemList();
                // The current weapon becomes the first entry of the saved list, which is not
                // necessarily the gun just bought.
                weaponController.CurrentWeapon = purchasedItemList[0];


            // Each gun purchase also grants 50 rounds.
            GlobalConstant.ammoCount += 50;

                    // Touch zone 1 is enabled only when the shoot control option is on and at
                    // least two guns are owned.
                    if (GlobalConstant.isShootControlOn && purchasedItemList.Length>1)
                    {
                        touchControl.touchZones[1].disableGui = false;
                        touchControl.touchZones[1].enableGetButton = true;
                    }

            }
        }

        soundManager.BtnClickSound();

    }
    public void CancelBtn()
    {
        errorPannel.SetActive(false);
        soundManager.BtnClickSound();
    }

    public void WatchVideo()
    {
        WatchVideoPannel.SetActive(true);
        // Sets the shared isGunStor flag and hides gunStor while the video panel is up.
        GlobalConstant.isGunStor = true;
        gunStor.SetActive(false);
    }

    public void Close()
    {
        weaponCamera.SetActive(false);
        MainCamera.SetActive(true);
        weaponMenu.SetActive(false);
        MainControl.SetActive(true);
        GlobalConstant.isOnGunShopingPoint = false;

        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }

        soundmanager.BtnClickSound();
    }

    public void GunsResetPostion()
    {
        MainCamera.SetActive(false);
        weaponCamera.SetActive(true);

        purchasedItemList = Data.Instance.GetPurchaseItemList();
        // Opening always starts at the first item, whose buy state is checked the same way as in
        // the navigation buttons.
        index = 0;
        imageDetail.sprite = sprit_Detail[index];
        int isAlreadyPurchased = Array.IndexOf(purchasedItemList, index);
        if (isAlreadyPurchased == -1)
        {
            buyButton.SetActive(true);
            pricePannel.SetActive(true);
            priceText.text = price[index] + "";
        }
        else
        {
            buyButton.SetActive(false);
            pricePannel.SetActive(false);
        }
        for (int i = 0; i <= Items.Length - 1; i++)
        {
            Items[i].transform.position = ItemsPos[i].position;
            Items[i].transform.rotation = ItemsPos[i].rotation;
        }

    }
  
}
