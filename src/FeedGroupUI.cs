/*
 * Runs the feeding panel: it lists one feed entry per chicken in the current world and side, and
 * sells seeds for coins, gems or a rewarded ad. EnableUI opens the panel, hides the menu and any
 * active objects from feedInactiveObjects, and remembers them. OnDisable shows them again and
 * restores the button sprite. Each purchase spawns feed particles whose callbacks add seeds to
 * Feeder.instance. A failed payment opens the shop instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using System;

public class FeedGroupUI : UIGroup
{
    public GameObject feedStatsNode;

    [Header("Test")]
    [SerializeField]
    public TextMeshProUGUI seedsCounter;

    [Space]
    [SerializeField]
    private Sprite FeedSprite;
    [SerializeField]
    private Sprite CrossSprite;

    [Space]
    [SerializeField]
    private Image feedButtonRenderer;

    [SerializeField]
    private GameObject[] feedInactiveObjects;

    [SerializeField]
    private UIMenuToggler menuGroup;

    [Space]
    [SerializeField]
    private GameObject PrestigePopUp;

    [SerializeField]
    private GameObject FeedTutorial;

    private int PrestigeIndex;

    List<GameObject> ObjectsToEnable = new List<GameObject>();
    private FeedStats[] _feeds;
    /// <summary>
    /// Looks the entries up lazily and caches them, including inactive children. Entries added
    /// later are not picked up.
    /// </summary>
    public FeedStats[] feeds
    {
        get
        {
            if (_feeds == null)
            {
                _feeds = feedStatsNode.GetComponentsInChildren<FeedStats>(true);
            }
            return _feeds;
        }
    }

    [Space]
    public ScaleTweener feedHolderTween;

    [Space]
    public Button adsButton;

    /// <summary>
    /// Polls ad readiness every physics step so the ad button is only clickable when an ad can
    /// show.
    /// </summary>
    void FixedUpdate()
    {
        adsButton.interactable = AdsManager.instance.isAdReady;
    }

    public void EnableUI()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < feeds.Length; i++)
        {
            // Only the first N entries stay visible, where N is the population. For example, with
            // population 3 and 8 entries, indices 0–2 show and 3–7 hide.
            if (i < WorldManager.GetWorldPopulation(WorldManager.currentWorld, WorldSelector.currentSide))
            {
                feeds[i].gameObject.SetActive(true);
            }
            else
            {
                feeds[i].gameObject.SetActive(false);
            }
        }
        feedButtonRenderer.sprite = CrossSprite;
        
        menuGroup.DisableMenuGroup();

        ObjectsToEnable.Clear();
        // Only objects active at this moment are recorded. OnDisable then reactivates exactly
        // these and leaves the others hidden.
        for (int i = 0; i < feedInactiveObjects.Length; i++)
        {
            if (feedInactiveObjects[i].activeInHierarchy)
            {
                ObjectsToEnable.Add(feedInactiveObjects[i]);
                feedInactiveObjects[i].SetActive(false);
            }
        }      
    }

    /// <summary>
    /// Stores the index for ConfirmPrestige, so this must be called before the confirm button is
    /// pressed.
    /// </summary>
    public void EnablePrestige(int Index)
    {
        PrestigeIndex = Index;
        PrestigePopUp.SetActive(true);
        FeedTutorial.SetActive(false);
    }

    public void ConfirmPrestige()
    {
        Feeder.instance.PrestigeChichen(PrestigeIndex);
    }

    void OnDisable()
    {
        feedButtonRenderer.sprite = FeedSprite;
        for (int i = 0; i < ObjectsToEnable.Count; i++)
        {
            ObjectsToEnable[i].SetActive(true);
        }
    }

    /// <summary>
    /// The world parameter is not read here. Rarity comes from WorldSelector's current world and
    /// side, and the weight is passed through Feeder.GetFakeWeigth before display.
    /// </summary>
    public void DrawFeedStatAtIndex(Transform spawnedChichen, int index, string name, int GorditoLevel, float weight, float CurrentFill, float fillLimit, eWorlds world)
    {
        feeds[index].SetFeedData(
            spawnedChichen,
            name,
            GorditoLevel,
            Feeder.GetFakeWeigth(weight),
            CurrentFill,
            fillLimit,
            ChichenRawData.GetRarity(index, WorldSelector.currentWorld, WorldSelector.currentSide)
        );
    }

    public void UpdateSeedLabel(int quantity)
    {
        seedsCounter.text = "x " + quantity;
    }

    public void TryPurchaseSeedsLow(Button button)
    {
        if (Inventory.PurchaseWithCoins(50))
        {
            // Costs 50 coins. Both particle callbacks are AddDoubleSeed, so each callback that
            // fires adds 2 seeds.
            ParticleManager.instance.SpawnBunch(50, button.transform.position, ParticleManager.instance.ParticleSprites[2], ParticleManager.eParticleTarget.feed, .05f, AddDoubleSeed, AddDoubleSeed, null);
        }
        else
        {
            CanvasManager.instance.EnableShop();
        }

    }

    public void TryPurchaseSeedsMedium(Button button)
    {
        ShowRewardedAd();
    }

    public void TryPurchaseSeedsHigh(Button button)
    {
        if (Inventory.PurchaseWithGems(1))
        {
            // Costs 1 gem. 120 particles are spawned, and each callback adds 10 seeds through
            // AddTenSeed.
            ParticleManager.instance.SpawnBunch(120, button.transform.position, ParticleManager.instance.ParticleSprites[2], ParticleManager.eParticleTarget.feed, .01f, AddTenSeed, AddTenSeed, null);
        }
        else
        {
            CanvasManager.instance.EnableShop();
        }
    }

    void AddDoubleSeed()
    {
        Feeder.instance.seeds += 2;
        feedHolderTween.PlayTween();
        seedsCounter.color = Color.white;
        SoundManager.PlayRandomMissedTap();
    }

    void AddFiveSeed()
    {
        Feeder.instance.seeds += 5;
        feedHolderTween.PlayTween();
        seedsCounter.color = Color.white;
        SoundManager.PlayRandomMissedTap();
    }

    void AddTenSeed()
    {
        Feeder.instance.seeds += 10;
        feedHolderTween.PlayTween();
        seedsCounter.color = Color.white;
        SoundManager.PlayRandomMissedTap();
    }

    /// <summary>
    /// Rewarded Ad
    /// </summary>
    public void ShowRewardedAd()
    {
        AdsManager.instance.ShowRewardedAd(RewardSpawn);
    }

    /// <summary>
    /// Ad completion callback: spawns 40 particles whose callbacks each add 5 seeds.
    /// </summary>
    public void RewardSpawn()
    {
        ParticleManager.instance.SpawnBunch(40, adsButton.transform.position, ParticleManager.instance.ParticleSprites[2], ParticleManager.eParticleTarget.feed, .01f, AddFiveSeed, AddFiveSeed, null);
    }
}
