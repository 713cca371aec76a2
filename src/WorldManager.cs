using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The worlds: which one is shown, their data, populations and unlocks. The current world and side
/// are the one store that WorldSelector also exposes.
/// </summary>
public static class WorldManager
{
    public delegate void WorldEvent(int world);
    /// <summary>
    /// Raised with the world's value once a world or side has been loaded.
    /// </summary>
    public static event WorldEvent levelChanged;

    /// <summary>
    /// The cap of creatures on a side; a full side A halves the price of the next world.
    /// </summary>
    public const int WorldsPopulationLimit = 10;

    const string CurrentWorldKey = "CURRENT_WORLD";
    const string CurrentSideKey = "CURRENT_SIDE";

    static Dictionary<eWorlds, WorldData> worldsData = new Dictionary<eWorlds, WorldData>();

    /// <summary>
    /// The scene opens on Forest A (WorldSelector.Awake); LoadData moves to the saved world.
    /// </summary>
    public static eWorlds currentWorld { get; set; }
    public static eWorldSide currentSide { get; set; }

    public static WorldData currentWorldData
    {
        get
        {
            return GetWorldData(currentWorld);
        }
    }

    /// <summary>
    /// Each world's data is read once from Resources/Worlds/&lt;World&gt;.
    /// </summary>
    public static WorldData GetWorldData(eWorlds world)
    {
        WorldData data;
        if (!worldsData.TryGetValue(world, out data) || data == null)
        {
            data = Resources.Load<WorldData>("Worlds/" + world);
            if (data == null)
                Debug.LogError("WorldManager: no world data at Worlds/" + world);
            worldsData[world] = data;
        }
        return data;
    }

    /// <summary>
    /// Loads every world's data and reopens the world and side saved by the last run. Garden.Start
    /// calls it after the Forest garden is up; nothing is reopened during the tutorial.
    /// </summary>
    public static void LoadData()
    {
        foreach (eWorlds world in System.Enum.GetValues(typeof(eWorlds)))
            GetWorldData(world);

        if (TutorialManager.onTutorial || !PlayerPrefs.HasKey(CurrentWorldKey))
            return;

        eWorlds savedWorld = (eWorlds)PlayerPrefs.GetInt(CurrentWorldKey);
        eWorldSide savedSide = (eWorldSide)PlayerPrefs.GetInt(CurrentSideKey);
        if (savedWorld != currentWorld || savedSide != currentSide)
        {
            currentSide = savedSide;
            WorldSelector.instance.LoadWorld(savedWorld);
        }
    }

    /// <summary>
    /// Remembers the shown world and side for the next run and tells the listeners.
    /// </summary>
    internal static void WorldLoaded()
    {
        PlayerPrefs.SetInt(CurrentWorldKey, (int)currentWorld);
        PlayerPrefs.SetInt(CurrentSideKey, (int)currentSide);
        if (levelChanged != null)
            levelChanged((int)currentWorld);
    }

    /// <summary>
    /// Same key as Garden.GardenKey plus the side key.
    /// </summary>
    public static int GetWorldPopulation(eWorlds world, eWorldSide side)
    {
        return PlayerPrefs.GetInt("POPULATION_" + world + WorldSelector.getSideKey(side));
    }

    public static void SetWorldPopulation(eWorlds world, int population, eWorldSide side)
    {
        PlayerPrefs.SetInt("POPULATION_" + world + WorldSelector.getSideKey(side), population);
    }

    /// <summary>
    /// Forest side A is always open.
    /// </summary>
    public static bool isWorldUnlocked(eWorlds world, eWorldSide side)
    {
        if (world == eWorlds.Forest && side == eWorldSide.A)
            return true;
        return PlayerPrefs.HasKey("WORLD_UNLOCKED_" + world + WorldSelector.getSideKey(side));
    }

    public static void UnlockWorld(eWorlds world, eWorldSide side)
    {
        PlayerPrefs.SetInt("WORLD_UNLOCKED_" + world + WorldSelector.getSideKey(side), 1);
    }

    /// <summary>
    /// A world is finished when every creature of it is in the log.
    /// </summary>
    public static bool isWorldFinished(eWorlds world)
    {
        WorldData data = GetWorldData(world);
        for (int i = 0; i < data.chichensOnLevel.Count; i++)
        {
            if (!ChichenLog.isChichenUnlocked(data.chichensOnLevel[i].UniqueId))
                return false;
        }
        return true;
    }

    public static string GetWorldName(eWorlds world)
    {
        return world.ToString();
    }

    public static Color GetWorldColor(eWorlds world)
    {
        switch (world)
        {
            case eWorlds.Forest:
                return new Color(0.45f, 0.8f, 0.25f);
            case eWorlds.Caves:
                return new Color(0.75f, 0.55f, 0.35f);
            case eWorlds.Dungeon:
                return new Color(0.6f, 0.6f, 0.7f);
            case eWorlds.Temple:
                return new Color(0.95f, 0.8f, 0.3f);
            case eWorlds.Darkness:
                return new Color(0.6f, 0.35f, 0.85f);
            case eWorlds.Ice:
                return new Color(0.5f, 0.85f, 1f);
            default:
                return new Color(1f, 0.55f, 0.65f);
        }
    }

    public static Sprite GetWorldBadge(eWorlds world)
    {
        return Resources.Load<Sprite>("Worlds/Badge_" + world);
    }

    /// <summary>
    /// The world's corner art of the reveal and character sheet.
    /// </summary>
    public static Sprite GetWorldCorner(eWorlds world)
    {
        return Resources.Load<Sprite>("Worlds/Corner_" + world);
    }
}
