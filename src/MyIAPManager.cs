using UnityEngine;

/// <summary>
/// In-app purchases: the product table and the purchase through the store's billing. A purchase
/// grants its unlock only when the store answers paid.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
    [System.Serializable]
    public class PurchaseProduct
    {
        public string purchaseID;
        public PurchaseProduct(string id) { purchaseID = id; }
    }

    /// <summary>
    /// 4 unlocks all missions, 5 unlocks all characters, 6 removes ads, 7 unlocks all cars.
    /// </summary>
    public static PurchaseProduct[] purchaseIDController = new PurchaseProduct[]
    {
        new PurchaseProduct("coins_1"),
        new PurchaseProduct("coins_2"),
        new PurchaseProduct("coins_3"),
        new PurchaseProduct("coins_4"),
        new PurchaseProduct("unlock_all_missions"),
        new PurchaseProduct("unlock_all"),
        new PurchaseProduct("remove_ads"),
        new PurchaseProduct("unlock_all_cars"),
    };

    public LevelSelectionController levelSelection;
    public ObjectSelection objectSelection;
    public VehicleSelection vehicleSelection;

    public void BuyProductID(string productId, int amount)
    {
        if (!Billing.Purchase(productId))
        {
            Debug.Log("Purchase of " + productId + " failed: not paid");
            return;
        }

        if (productId == purchaseIDController[4].purchaseID)
        {
            levelSelection.UnlockAllLevel();
        }
        else if (productId == purchaseIDController[5].purchaseID)
        {
            // Character i counts as owned when i is at most the purchased-player value.
            Data.Instance.SetPurchasedPlayer(objectSelection.character.Length - 1);
        }
        else if (productId == purchaseIDController[7].purchaseID)
        {
            vehicleSelection.UnlockAllCars();
        }
        Debug.Log("Purchase of " + productId + " completed");
    }
}
