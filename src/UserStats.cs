using System;
using UnityEngine;

/// <summary>
/// The player's eggnergy bar (filled by the orbs of running creatures, emptied by each egg) and
/// the weapon stats of the mini-game.
/// </summary>
public static class UserStats
{
    public delegate void StatEvent(int value);
    public static event StatEvent eggnergyChanged;
    /// <summary>
    /// Raised once when the bar reaches its limit, with the world's egg count; ResetEggnergy arms
    /// it again.
    /// </summary>
    public static event StatEvent eggnergyFilled;

    public delegate void WeaponEvent(Weapon weapon);
    public static event WeaponEvent WeaponCreated;
    public static event WeaponEvent WeaponUsed;
    public static event WeaponEvent WeaponDestroyed;

    const string EggnergyKey = "EGGNERGY";
    const string EggnergyCountKey = "EGGNERGY_COUNT_";

    static bool filledRaised;

    /// <summary>
    /// Saved; never above the current world's limit.
    /// </summary>
    public static int eggnergy
    {
        get
        {
            return Math.Min(PlayerPrefs.GetInt(EggnergyKey), GetLimitEggnergy());
        }
        set
        {
            int limit = GetLimitEggnergy();
            int newValue = Math.Max(0, Math.Min(value, limit));
            PlayerPrefs.SetInt(EggnergyKey, newValue);

            if (eggnergyChanged != null)
                eggnergyChanged(newValue);

            if (newValue >= limit && !filledRaised)
            {
                filledRaised = true;
                if (eggnergyFilled != null)
                    eggnergyFilled(EggnergyCount);
            }
        }
    }

    /// <summary>
    /// Eggs gained in the current world; each one makes the next bar longer.
    /// </summary>
    public static int EggnergyCount
    {
        get
        {
            return PlayerPrefs.GetInt(EggnergyCountKey + WorldManager.currentWorld);
        }
    }

    /// <summary>
    /// 10 for a world's first egg, 5 more for each egg after it, at most 50.
    /// </summary>
    public static int GetLimitEggnergy()
    {
        return Math.Min(10 + 5 * EggnergyCount, 50);
    }

    public static void GiveEggnergy(int amount)
    {
        eggnergy = eggnergy + amount;
    }

    /// <summary>
    /// Empties the bar after an egg was taken (or forgotten) and arms the full event again.
    /// </summary>
    public static void ResetEggnergy()
    {
        filledRaised = false;
        eggnergy = 0;
    }

    public static void AddEggnergyCount(eWorlds world)
    {
        PlayerPrefs.SetInt(EggnergyCountKey + world, PlayerPrefs.GetInt(EggnergyCountKey + world) + 1);
    }

    /// <summary>
    /// An orb flies from the world position to the bar; its arrival calls onArrive.
    /// </summary>
    public static void SpawnEggnergy(Vector3 position, Action onArrive, eChichenRarity rarity)
    {
        ParticleManager.instance.SpawnEggnergy(position, null, ParticleManager.eParticleTarget.eggnergy, rarity, onArrive);
    }

    /// <summary>
    /// Redraws the bar, e.g. after a world change moved the limit.
    /// </summary>
    public static void UpdateStaminaLabels()
    {
        if (eggnergyChanged != null)
            eggnergyChanged(eggnergy);
    }

    /// <summary>
    /// The weapon held in the mini-game; none is handed out in the garden.
    /// </summary>
    public static Weapon weapon;

    public static bool hasWeapon
    {
        get
        {
            return weapon != null;
        }
    }

    /// <summary>
    /// The tap strength: the held weapon's, else 10 (a room chichen of 70-100 hp takes 7-10 taps).
    /// </summary>
    public static int strenght
    {
        get
        {
            return hasWeapon ? weapon.strenght : 10;
        }
    }
}
