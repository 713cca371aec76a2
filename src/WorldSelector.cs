using System;
using UnityEngine;

/// <summary>
/// Moves the garden between worlds and sides. currentWorld and currentSide are WorldManager's.
/// </summary>
public class WorldSelector : MonoBehaviour
{
    public static WorldSelector instance;

    public delegate void SelectorEvent();
    public static event SelectorEvent NewWorldSelected;
    public static event SelectorEvent SideChanged;

    public static eWorlds currentWorld
    {
        get { return WorldManager.currentWorld; }
        set { WorldManager.currentWorld = value; }
    }

    public static eWorldSide currentSide
    {
        get { return WorldManager.currentSide; }
        set { WorldManager.currentSide = value; }
    }

    /// <summary>
    /// Suffix of every per-side key. Side A has none, so its keys stay those of a one-side garden.
    /// </summary>
    public static string getSideKey(eWorldSide side)
    {
        return side == eWorldSide.A ? "" : "_" + side;
    }

    /// <summary>
    /// The scene opens on the Forest A garden that Garden.Start loads.
    /// </summary>
    private void Awake()
    {
        instance = this;
        currentWorld = eWorlds.Forest;
        currentSide = eWorldSide.A;
    }

    public bool IsSideUnlocked(eWorlds world, eWorldSide side)
    {
        return WorldManager.isWorldUnlocked(world, side);
    }

    /// <summary>
    /// The current world and side are set before the garden is loaded, since the garden reads
    /// them. A locked side B falls back to A; a locked world shows its purchaser.
    /// </summary>
    public void LoadWorld(eWorlds world)
    {
        currentWorld = world;
        if (!IsSideUnlocked(world, currentSide))
            currentSide = eWorldSide.A;

        Garden.instance.LoadChichenGarden(world);
        WorldManager.WorldLoaded();

        if (NewWorldSelected != null)
            NewWorldSelected();
        if (SideChanged != null)
            SideChanged();
    }

    /// <summary>
    /// Wraps from the last world to the first.
    /// </summary>
    public void MoveNextWorld()
    {
        int next = (int)currentWorld + 1;
        if (next >= Enum.GetNames(typeof(eWorlds)).Length)
            next = 0;
        LoadWorld((eWorlds)next);
    }

    public void MovePreviousWorld()
    {
        int previous = (int)currentWorld - 1;
        if (previous < 0)
            previous = Enum.GetNames(typeof(eWorlds)).Length - 1;
        LoadWorld((eWorlds)previous);
    }

    /// <summary>
    /// Turns to the other side of the current world when that side is unlocked.
    /// </summary>
    public void SwapSide()
    {
        eWorldSide other = currentSide == eWorldSide.A ? eWorldSide.B : eWorldSide.A;
        if (!IsSideUnlocked(currentWorld, other))
            return;

        currentSide = other;
        Garden.instance.LoadChichenGarden(currentWorld);
        WorldManager.WorldLoaded();

        if (SideChanged != null)
            SideChanged();
    }
}
