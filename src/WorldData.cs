/*
 * Asset describing one world: spawn, gold and HP ranges, terrain visuals, and the chichens that
 * can appear on its level. The picking methods first sort level chichens into unlocked or locked
 * lists via ChichenLog, then draw one at random. Those lists live on the asset and accumulate
 * across calls, with Contains checks adding each entry at most once.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "New World")]
public class WorldData : ScriptableObject
{
    [SerializeField]
    public Range SpawnRange;
    [SerializeField]
    public Range GoldRange;
    [SerializeField]
    public Range HPRange;
    [SerializeField]
    public Ferr2DT_Material terrainMaterial;
    [SerializeField]
    public Sprite FloorSprite;
    [SerializeField]
    public Texture Decal;

    public List<ChichenRawData> chichensOnLevel = new List<ChichenRawData>();

    public List<ChichenRawData> unlockedChichens = new List<ChichenRawData>();
    public List<ChichenRawData> lockedChichens = new List<ChichenRawData>();

    public int RoomPoolLimit = 3;

    /// <summary>
    /// Refreshes the unlocked and locked lists, yet the return value is drawn from every level
    /// chichen regardless of unlock state.
    /// </summary>
    public ChichenRawData getRandomChichenData()
    {
        for (int i = 0; i < chichensOnLevel.Count; i++) {
            if (ChichenLog.isChichenUnlocked(chichensOnLevel[i].UniqueId)) {
                if (!unlockedChichens.Contains (chichensOnLevel [i]))
                {
                    unlockedChichens.Add (chichensOnLevel [i]);
                }
            }
            else if (!lockedChichens.Contains (chichensOnLevel [i]))
            {
                lockedChichens.Add (chichensOnLevel [i]);
            }
        }

        // The int overload of Random.Range excludes its max, so with Count 4 the index is 0 to 3.
        return chichensOnLevel[Random.Range(0, chichensOnLevel.Count)];
    }

    public ChichenRawData GetDataByUniqueId(int ID)
    {

        for (int i = 0; i < chichensOnLevel.Count; i++)
        {
            if (chichensOnLevel[i].UniqueId == ID)
            {
                return chichensOnLevel[i];
            }
        }
        // With no matching ID, the first level chichen is returned instead of null.
        return chichensOnLevel[0];
    }

    public ChichenRawData getUnlockedChichenData()
    {
        for (int i = 0; i < chichensOnLevel.Count; i++)
        {
            if (ChichenLog.isChichenUnlocked(chichensOnLevel[i].UniqueId))
            {
                if (!unlockedChichens.Contains(chichensOnLevel[i]))
                {
                    unlockedChichens.Add(chichensOnLevel[i]);
                }
            }
            else if (!lockedChichens.Contains(chichensOnLevel[i]))
            {
                lockedChichens.Add(chichensOnLevel[i]);
            }
        }
        if (unlockedChichens.Count == 1)
        {
            return unlockedChichens[0];
        }

        // Nothing ever removes entries, so a chichen added earlier stays in either list and can
        // end up in both.
        return unlockedChichens[Random.Range(0, unlockedChichens.Count)];
    }

    public ChichenRawData getBasicChichenData(int index)
    {
        return chichensOnLevel[index];
    }
    /// <summary>
    /// Bands of 25: below 25 is common, 25 to 49 uncommon, 50 to 74 rare, 75 and above epic; for
    /// example, 60 gives rare.
    /// </summary>
    eChichenRarity EvaluateSeed(int Seed)
    {
        if (Seed < 25)
            return eChichenRarity.common;
        if (Seed < 50)
            return eChichenRarity.uncommon;
        if (Seed < 75)
            return eChichenRarity.rare;

        return eChichenRarity.epic;
    }
    public int GetChichenHPValue()
    {
        return HPRange.GetRandomInRange();
    }
}
