/*
 * Keeps one coin balance and one gem balance in static fields, saves both with PlayerPrefs and
 * sends each new balance through static events so listeners can update. Saved counts are loaded
 * lazily: AddCoins, AddGem and UpdateData load them on first use, and saving is skipped until a
 * load has happened.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
    public delegate void InventoryEvent(int value);
    public static event InventoryEvent CoinCountChanged;
    public static event InventoryEvent GemCountChanged;

    private static int GoldCount = 0;
    private static int GemCount;
    /// <summary>
    /// Set only by LoadSavedData; SaveData checks it so that unloaded in-memory counts are not
    /// written over stored ones.
    /// </summary>
    private static bool dataLoaded;

    public static void LoadSavedData() {
        // A missing key leaves the current in-memory count unchanged.
        if (PlayerPrefs.HasKey("DerpyCounts")) {
            GoldCount = PlayerPrefs.GetInt("DerpyCounts");
        }
        if (PlayerPrefs.HasKey("SmartyCounts")) {
            GemCount = PlayerPrefs.GetInt("SmartyCounts");
        }
        // The null checks skip raising an event when no listener is subscribed.
        if (GemCountChanged!=null) {
            GemCountChanged(GemCount);
        }
        if (CoinCountChanged!=null) {
            CoinCountChanged(GoldCount);
        }
        dataLoaded = true;
    }

    private static void SaveData() {
        // Writes nothing before the first load.
        if (dataLoaded) {
            PlayerPrefs.SetInt("DerpyCounts", GoldCount);
            PlayerPrefs.SetInt("SmartyCounts", GemCount);
        }
    }

    #region Smarty

    public static int GetGemCount() {
        return GemCount;
    }

    #endregion
    #region Derpies
    public static int GetCoinCount() {
        return GoldCount;
    }

    public static void AddCoins(int Ammount) {
        if (!dataLoaded) {
            LoadSavedData();
        }

        GoldCount += Ammount;
        SaveData();
        if (CoinCountChanged!=null) {
            CoinCountChanged(GoldCount);
        }
    }

    /// <summary>
    /// Example: with 3 coins, a price of 5 gives 3 - 5 = -2, so false; a price of 3 gives 0, so
    /// true.
    /// </summary>
    public static bool CanUseCoins(int Price) {
        return GoldCount - Price >= 0;
    }

    /// <summary>
    /// When the balance is short, returns false and changes nothing; otherwise it deducts the
    /// price, notifies listeners, then saves.
    /// </summary>
    public static bool PurchaseWithCoins(int Price) {
        if (CanUseCoins(Price)) {
            GoldCount -= Price;
            if (CoinCountChanged != null) {
                CoinCountChanged(GoldCount);
            }

            SaveData();
            return true;
        }
        return false;
    }

    public static void AddGem(int Ammount) {
        if (!dataLoaded) {
            LoadSavedData();
        }

        GemCount += Ammount;
        SaveData();
        if (GemCountChanged != null) {
            GemCountChanged(GemCount);
        }
    }

    public static bool CanUseGems(int Price) {
        return GemCount - Price >= 0;
    }

    public static bool PurchaseWithGems(int Price) {
        if (CanUseGems(Price)) {
            GemCount -= Price;
            if (GemCountChanged != null) {
                GemCountChanged(GemCount);
            }

            SaveData();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends both current counts again so newly subscribed listeners can sync their display.
    /// </summary>
    public static void UpdateData() {
        if (!dataLoaded) {
            LoadSavedData();
        }

        if (GemCountChanged != null) {
            GemCountChanged(GemCount);
        }
        if (CoinCountChanged != null) {
            CoinCountChanged(GoldCount);
        }
    }

    #endregion
}
