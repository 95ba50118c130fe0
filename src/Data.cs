/*
 * Wraps PlayerPrefs so the rest of the game reads and writes saved progress through one shared
 * object. The saved values cover coins, ammo, the selected player and gun, purchase and unlock
 * lists, watch-video counters and tutorial flags. Each getter and setter pair uses the same key
 * string. Single values fall back to a stated default when the key has never been written, and
 * array values go through PlayerPrefsX.
 */
using UnityEngine;
using System.Xml.Serialization;
public class Data : MonoBehaviour {

    static Data instance;

    private Data() {
    }

    /// <summary>
    /// The first access creates the object and stores it in the static field, and later accesses
    /// return that same object.
    /// </summary>
    public static Data Instance {
        get {
            if (instance == null)
                instance = new Data();

            return instance;
        }
    }

    /// <summary>
    /// GameController reads this flag so that its coin bonus is granted only once.
    /// </summary>
    public bool GetMoneyReceivedOneTime() {
        var b = PlayerPrefsX.GetBool("OneTimeMoney",false);

        return b;
    }

    public void SetMoneyReceivedOneTime(bool value) {
        PlayerPrefsX.SetBool("OneTimeMoney",value);
    }

    public int GetCoins() {
        // A missing key gives 0 coins. The balance is stored as an int, so it is limited to the
        // int range.
        var t = PlayerPrefs.GetInt("coins", 0);
        return t;
    }

    public int getLuncherAmmo() {
        // A player with no saved value starts with 3.
        var t = PlayerPrefs.GetInt("LuncherAmmo", 3);
        return t;
    }
    public void SetLuncherAmmo(int ammo) {
        PlayerPrefs.SetInt("LuncherAmmo", ammo);
    }

    public void SetCoins(int coins) {
        PlayerPrefs.SetInt("coins", coins);
    }

    public int GetPlayer() {
        return PlayerPrefs.GetInt("Player", 0);
    }
    public void SetPlayer(int playerIndex) {
        PlayerPrefs.SetInt("Player", playerIndex);
    }

    public int GetGuns() {
        var _t = PlayerPrefs.GetInt("Guns", 0);
        return _t;
    }

    public void SetGuns(int GunIndex) {
        PlayerPrefs.SetInt("Guns", GunIndex);
    }

    /// <summary>
    /// Removes only these four keys. Player, purchaseItem, PurchasedCar, UnlockMission,
    /// LuncherAmmo, OneTimeMoney, the video counters and the tutorial keys stay saved. Afterwards
    /// getAmmo returns 100 and GetCoins returns 0 again.
    /// </summary>
    public void DeleteData() {
        PlayerPrefs.DeleteKey("coins");
        PlayerPrefs.DeleteKey("Guns");
        PlayerPrefs.DeleteKey("PurchasedItem");
        PlayerPrefs.DeleteKey("Ammo");
    }

    public int GetPurchasedPlayer() {
        return PlayerPrefs.GetInt("purchaseItem", 0);
    }

    public void SetPurchasedPlayer(int itemId) {
        PlayerPrefs.SetInt("purchaseItem", itemId);
    }

    public int[] GetPurchaseItemList() {
        var c = PlayerPrefsX.GetIntArray("PurchasedItem", 0, 1);

        return c;
    }
    public void SetPurchasedItemList(int[] items) {
        PlayerPrefsX.SetIntArray("PurchasedItem", items);
    }


    /// <summary>
    /// Holds car indices as written by CarStoreManager.Buy. CarActivationController treats a slot
    /// as owned when its index appears anywhere in this array.
    /// </summary>
    public int[] GetPurchaseCarList() {
        var c = PlayerPrefsX.GetIntArray("PurchasedCar", 0, 1);

        return c;
    }
    public void SetPurchasedCarList(int[] items) {
        PlayerPrefsX.SetIntArray("PurchasedCar", items);
    }

    public int[] GetUnlockMissionList() {
        var m = PlayerPrefsX.GetIntArray("UnlockMission", 0, 1);
        return m;
    }

    public void SetUnlockMissionList(int[] items) {
        PlayerPrefsX.SetIntArray("UnlockMission", items);
    }

    public int getAmmo() {

        // The default of 100 applies until SetAmmo is first called, and again after DeleteData
        // removes the key.
        var t = PlayerPrefs.GetInt("Ammo", 100);
        return t;
    }

    public void SetAmmo(int ammo) {
        PlayerPrefs.SetInt("Ammo", ammo);
    }

    public int GetWatchVideo1() {
        return PlayerPrefs.GetInt("GetWatchVideo1", 0);
    }
    public int GetWatchVideo2() {
        return PlayerPrefs.GetInt("GetWatchVideo2", 0);
    }
    public int GetWatchVideo3() {
        return PlayerPrefs.GetInt("GetWatchVideo3", 0);
    }
    public int GetWatchVideo4() {
        return PlayerPrefs.GetInt("GetWatchVideo4", 0);
    }


    public void SetWatchVideo1(int value) {
        PlayerPrefs.SetInt("GetWatchVideo1", value);
    }
    public void SetWatchVideo2(int value) {
        PlayerPrefs.SetInt("GetWatchVideo2", value);
    }
    public void SetWatchVideo3(int value) {
        PlayerPrefs.SetInt("GetWatchVideo3", value);
    }
    public void SetWatchVideo4(int value) {
        PlayerPrefs.SetInt("GetWatchVideo4", value);
    }
    
    /// <summary>
    /// Returns 0 until SetFirstTimeRun stores another value.
    /// </summary>
    public int GetFirestTimeRun() {
        return PlayerPrefs.GetInt("isFirstTimeRun", 0);
    }
    public void SetFirstTimeRun(int value) {
        PlayerPrefs.SetInt("isFirstTimeRun", value);
    }

    /// <summary>
    /// Tutorial progress is kept as an int, with 0 when nothing has been saved.
    /// </summary>
    public int GetToutial() {
        return PlayerPrefs.GetInt("Toturial", 0);
    }
    public void SetToutial(int num) {
        PlayerPrefs.SetInt("Toturial", num);
    }

    public int GetHeliTutorail()
    {
        return PlayerPrefs.GetInt("ToturialHeli", 0);
    }
    public void SetHeliToutial(int num)
    {
        PlayerPrefs.SetInt("ToturialHeli", num);
    }

}
