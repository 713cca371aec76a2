/*
 * Central access point for the game's UI windows, exposed through a static instance that is set in
 * Awake. It chooses which eggnergy or slot window to open when eggnergy fills, and it tracks how
 * many times eggnergy has filled in PlayerPrefs to start the world tutorial. It also opens the
 * shop, garden purchaser, alerts and the one-time mini game tutorial. It hands the chichen popup
 * and slot purchase requests to their own components.
 */
using System;
using UnityEngine;
using Framwork.Managers;
using Google2u;
using Framwork;
using Framwork.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class CanvasManager : MonoBehaviour
{
    #region Variables
    [SerializeField] private AlertEnabler[] alerts;
    [SerializeField] private UIGroup eggnergyWindow;
    [SerializeField] private EggSlotPurchaser eggSlotPurchaser;
    [SerializeField] private UIGroup gardenPurchaser;
    [SerializeField] private UIGroup NewEggSlotPurchaser;
    [SerializeField] private UIGroup NewEggSlotPurchaserTutorial;
    [SerializeField] private UIGroup NewEggFilledOpener;
    [SerializeField] private UIGroup Shop;
    [SerializeField] public UIGroup RateUsWindow;
    [SerializeField] private BFDChichen_Group bfd;
    [SerializeField] private Transform EggnergyTarget;
    [SerializeField] private UIGroup TutorialEggWindow;
    [SerializeField] private GameObject MiniGameTutorial;
    public KiipReward KiipRewardWindow;
    public ShareButtonUI shareButton;
    [SerializeField] public UIChichenLog chichenLog;
    public UIChichenChanger ChichenChanger;
    /// <summary>
    /// Set in Awake, so whichever CanvasManager wakes last is the one other code reaches.
    /// </summary>
    public static CanvasManager instance;
    #endregion

    private void Awake()
    {

        instance = this;
        // The handler is removed again in OnDestroy, so the static event does not keep calling
        // into a destroyed manager.
        UserStats.eggnergyFilled += EnableFullEggnergy;
    }

    private void OnDestroy()
    {
        UserStats.eggnergyFilled -= EnableFullEggnergy;
    }

    /// <summary>
    /// The checks run in order and the first match wins: unfilled slots open the eggnergy window,
    /// purchased slots open the filled opener, an unseen slot tutorial with egg 1 locked opens the
    /// tutorial purchaser, and any other case opens the normal purchaser.
    /// </summary>
    public void EnableEggnergy()
    {
        if (!EggsManager.instance.areSlotsFilled)
        {
            eggnergyWindow.EnableGroup();
            return;
        }
        else if (EggsManager.instance.areSlotsPurchased)
        {
            NewEggFilledOpener.EnableGroup();
            return;
        }
        else if (!PlayerPrefs.HasKey("SLOT_TUTORIAL") && EggsManager.instance.eggs[1].isLocked)
        {
            NewEggSlotPurchaserTutorial.EnableGroup();
            return;
        }
        else
        {
            // This keeps the normal purchaser from opening over a tutorial purchaser that is
            // already showing.
            if (!NewEggSlotPurchaserTutorial.gameObject.activeInHierarchy)
                NewEggSlotPurchaser.EnableGroup();
        }

    }

    public void InstanceAddEnergyCount()
    {
        AddToEggnergyCount();
        CheckEggerngyTutorial();
    }

    public static void AddToEggnergyCount()
    {
        // GetInt returns 0 for a missing key, so the first call stores 1.
        PlayerPrefs.SetInt("ENERGY_FILLED", PlayerPrefs.GetInt("ENERGY_FILLED") + 1);
    }

    public void CheckEggerngyTutorial()
    {
        // The tutorial starts from the third fill onward, as long as the WORLD_TUTORIAL key has
        // not been saved yet.
        if (PlayerPrefs.GetInt("ENERGY_FILLED") >= 3)
        {
            if (!PlayerPrefs.HasKey("WORLD_TUTORIAL"))
                TutorialManager.instance.EnableNewWorldTutorial();
        }
    }

    public void EnableSlotPurchaser(int id)
    {
        eggSlotPurchaser.Trigger(id);
    }
    public void EnableSlotPurchaserCallback(int id,Action<int> callback)
    {
        eggSlotPurchaser.TriggerWCall(id, callback);
    }

    private void EnableFullEggnergy(int EggnergyCount)
    {
        // With fewer than two travels, windows open only after the TUTORIAL_EGG_FILLED key exists.
        // For example, TravelCount 1 with no key does nothing.
        if (EggsManager.instance.TravelCount < 2)
        {
            if (PlayerPrefs.HasKey("TUTORIAL_EGG_FILLED"))
            {
                EnableEggnergy();
            }
        }
        else
        {
            EnableEggnergy();
        }
    }

    public void EnableBFD(eWorlds world, ChichenRawData data, string name, Action invokeCallback, string weigth, string description, string secondDescription, string thirdDescription)
    {
        bfd.EnableBFDGroup(world, data, name, invokeCallback, weigth, description, secondDescription, thirdDescription);
    }

    public Transform GetEggnergyTarget()
    {
        return EggnergyTarget;
    }

    public void DisableShop()
    {
        Shop.DisableGroup();
    }

    public void EnableMiniGameTutorial()
    {
        // Saving the key right away means the 40-coin bonus and the analytics event happen only
        // once per PlayerPrefs store.
        if(EggsManager.instance.TravelCount > 1 && !PlayerPrefs.HasKey("MiniGameTutorialPopUp"))
        {
            MiniGameTutorial.SetActive(true);
            PlayerPrefs.SetInt("MiniGameTutorialPopUp", 1);
            Inventory.AddCoins(40);
            Analytics.CustomEvent("Tutorial_Run_1");
        }
    }

    public void EnableShop()
    {
        Shop.EnableGroup();
        // Purchasing is set up only if a store manager exists; otherwise the shop just opens.
        if (HyperStore.HyperStoreManager.instance != null)
        {
            HyperStore.HyperStoreManager.instance.InitializePurchasing();
        }

    }
    public void EnableGardenPurchaser()
    {
        gardenPurchaser.EnableGroup();
    }

    public void DisableGardenPurchaser()
    {
        gardenPurchaser.DisableGroup();
    }

    public void EnableAlert(eMenuAlerts alert)
    {
        // The enum value is used as an array index, so the order of alerts must match eMenuAlerts.
        // A value past the array end throws IndexOutOfRangeException.
        alerts[(int)alert].TriggerAlert();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            shareButton.EnableTrigger();
        }
    }
}
