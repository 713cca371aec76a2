using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Feeding. Seeds bought in the feed group are spent on the chichens of the current world and side:
/// each press of a row's feed button pours seeds into that chichen's fill, a full fill moves its
/// weight into the next FeedData level, and at the top level the button offers prestige (rarity up,
/// back to a level-1 weight). Levels are the rows of Google2u.FeedData, level 1 being row 0.
/// </summary>
public class Feeder : MonoBehaviour
{
    public static Feeder instance;

    public FeedGroupUI feedGroup;

    /// <summary>
    /// Seeds one press pours at most; the fill of a level holds that level's FeedData bonus.
    /// </summary>
    [SerializeField]
    private int seedsPerFeed = 5;

    const string SeedsKey = "FEED_SEEDS";

    static int LevelCount { get { return Google2u.FeedData.Instance.Rows.Count; } }

    /// <summary>
    /// Saved at once; every change is shown on the feed group's counter.
    /// </summary>
    public int seeds
    {
        get { return PlayerPrefs.GetInt(SeedsKey); }
        set
        {
            PlayerPrefs.SetInt(SeedsKey, value);
            feedGroup.UpdateSeedLabel(value);
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        feedGroup.UpdateSeedLabel(seeds);
    }

    /// <summary>
    /// The rows follow the saved data while the feed group is open, so a chichen sold, swapped or
    /// renamed meanwhile shows at once.
    /// </summary>
    void FixedUpdate()
    {
        if (feedGroup.gameObject.activeInHierarchy)
            DrawFeedStats();
    }

    /// <summary>
    /// The shown weight: the scale times ten in kilograms, one decimal, e.g. 0.65 gives "6.5 kg".
    /// </summary>
    public static string GetFakeWeigth(float scale)
    {
        return (scale * 10f).ToString("0.0", CultureInfo.InvariantCulture) + " kg";
    }

    /// <summary>
    /// The level (1..rows of FeedData) whose [minScale, maxScale) holds the weight. Lighter weights
    /// count as level 1 and heavier ones as the top level.
    /// </summary>
    public static int GetGordiLevel(float weight)
    {
        for (int i = 0; i < LevelCount; i++)
        {
            if (weight < Google2u.FeedData.Instance.Rows[i]._maxScale)
                return i + 1;
        }
        return LevelCount;
    }

    public static float GetMinScaleWithLevel(int level)
    {
        return GetLevelRow(level)._minScale;
    }

    public static float GetMaxScaleWithLevel(int level)
    {
        return GetLevelRow(level)._maxScale;
    }

    static Google2u.FeedDataRow GetLevelRow(int level)
    {
        int index = Math.Max(0, Math.Min(level, LevelCount) - 1);
        return Google2u.FeedData.Instance.Rows[index];
    }

    /// <summary>
    /// Seeds that fill a level: the level's FeedData bonus, so heavier levels take more.
    /// </summary>
    static int GetFillLimit(int level)
    {
        return GetLevelRow(level)._bonus;
    }

    static string FeedKey(int slot, eWorlds world, eWorldSide side)
    {
        return "CHICHEN_FEED_" + world + "_" + slot + WorldSelector.getSideKey(side);
    }

    public void ClearChichenFeedProgress(int slot, eWorlds world, eWorldSide side)
    {
        PlayerPrefs.DeleteKey(FeedKey(slot, world, side));
    }

    /// <summary>
    /// The feed button of row index. Pours up to seedsPerFeed seeds into the chichen's fill; a full
    /// fill raises its weight into the next level, keeping its place inside the level's range. At
    /// the top level no seeds are spent and prestige is offered, while the rarity can still rise.
    /// </summary>
    public void FeedChichen(int index)
    {
        if (index < 0)
            return;

        eWorlds world = WorldManager.currentWorld;
        eWorldSide side = WorldSelector.currentSide;
        float weight = PalsWindow.GetPalWeigthRaw(index, world, side);
        int level = GetGordiLevel(weight);

        if (level >= LevelCount)
        {
            if (ChichenRawData.GetRarity(index, world, side) < eChichenRarity.epic)
                feedGroup.EnablePrestige(index);
            return;
        }

        int limit = GetFillLimit(level);
        int fill = PlayerPrefs.GetInt(FeedKey(index, world, side));

        if (seeds <= 0 && fill < limit)
        {
            // Out of seeds: the counter turns red until seeds arrive (FeedGroupUI turns it white).
            feedGroup.seedsCounter.color = new Color(1f, 0.3f, 0.3f);
            feedGroup.feedHolderTween.PlayTween();
            return;
        }

        // A fill at or past its limit (one inherited from the slot before, after a sale) completes
        // the level without spending: a feed never gives seeds back.
        int spent = Math.Min(seeds, Math.Min(seedsPerFeed, Math.Max(0, limit - fill)));
        seeds -= spent;
        fill += spent;

        if (fill >= limit)
        {
            fill = 0;
            float offset = weight - GetMinScaleWithLevel(level);
            weight = Mathf.Clamp(GetMinScaleWithLevel(level + 1) + offset, GetMinScaleWithLevel(level + 1), GetMaxScaleWithLevel(level + 1) - 0.001f);
            PalsWindow.SetPalWeigth(index, world, weight);

            ChichenController chichen = Garden.instance.GetSpawnedChichen(index);
            if (chichen != null)
                chichen.transform.localScale = Vector3.one * weight;
        }

        PlayerPrefs.SetInt(FeedKey(index, world, side), fill);
        DrawFeedStat(index);
    }

    /// <summary>
    /// Raises the rarity one step (epic stays epic) and gives the chichen a new level-1 weight with
    /// an empty fill; the live chichen follows.
    /// </summary>
    public void PrestigeChichen(int slot)
    {
        eWorlds world = WorldManager.currentWorld;
        eWorldSide side = WorldSelector.currentSide;

        eChichenRarity rarity = ChichenRawData.GetRarity(slot, world, side);
        if (rarity < eChichenRarity.epic)
            rarity++;
        ChichenRawData.SetRarity(slot, world, side, rarity);

        float weight = Garden.GetRandomChichenWeight();
        PalsWindow.SetPalWeigth(slot, world, weight);
        ClearChichenFeedProgress(slot, world, side);

        ChichenController chichen = Garden.instance.GetSpawnedChichen(slot);
        if (chichen != null)
        {
            chichen.rarity = rarity;
            chichen.transform.localScale = Vector3.one * weight;
        }

        DrawFeedStat(slot);
    }

    /// <summary>
    /// One row per chichen of the current side, as many as FeedGroupUI shows.
    /// </summary>
    void DrawFeedStats()
    {
        int population = WorldManager.GetWorldPopulation(WorldManager.currentWorld, WorldSelector.currentSide);
        for (int i = 0; i < feedGroup.feeds.Length && i < population; i++)
        {
            DrawFeedStat(i);
        }
    }

    /// <summary>
    /// The top level shows a full fill: nothing is left to feed there but prestige.
    /// </summary>
    void DrawFeedStat(int index)
    {
        if (index >= feedGroup.feeds.Length)
            return;

        eWorlds world = WorldManager.currentWorld;
        eWorldSide side = WorldSelector.currentSide;
        float weight = PalsWindow.GetPalWeigthRaw(index, world, side);
        int level = GetGordiLevel(weight);
        int limit = GetFillLimit(level);
        int fill = level >= LevelCount ? limit : PlayerPrefs.GetInt(FeedKey(index, world, side));
        ChichenController chichen = Garden.instance.GetSpawnedChichen(index);

        feedGroup.DrawFeedStatAtIndex(chichen != null ? chichen.transform : null, index,
            PalsWindow.GetPalChichenName(index, world, side), level, weight, fill, limit, world);
    }
}
