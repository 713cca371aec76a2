using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One creature type of a world (an entry of WorldData.chichensOnLevel): its sprite frames per
/// action and the hat placement for those frames. Loaded with its WorldData.
/// </summary>
[System.Serializable]
public class ChichenRawData
{
    /// <summary>
    /// Unique across every world; the log and the saved garden slots store this id.
    /// </summary>
    public int UniqueId;

    public Sprite[] WalkSprites;
    public Sprite[] EatSprites;
    public Sprite[] IdleSprites;
    public Sprite[] RunSprites;
    public Sprite[] PopSprites;
    public Sprite[] SleepSprites;

    /// <summary>
    /// Hat placement per frame of the matching sprite array. A frame with no entry keeps the last
    /// placement.
    /// </summary>
    public List<ClothFrameData> WalkCloth = new List<ClothFrameData>();
    public List<ClothFrameData> EatCloth = new List<ClothFrameData>();
    public List<ClothFrameData> IdleCloth = new List<ClothFrameData>();
    public List<ClothFrameData> RunCloth = new List<ClothFrameData>();
    public List<ClothFrameData> PopCloth = new List<ClothFrameData>();
    public List<ClothFrameData> SleepCloth = new List<ClothFrameData>();

    /// <summary>
    /// The walks home and to the party line use the walk frames; an action without frames shows
    /// the idle ones. Frames past the end wrap around.
    /// </summary>
    public Sprite GetSprite(eChichenAction action, int frame)
    {
        Sprite[] sprites = GetSprites(action);
        if (sprites == null || sprites.Length == 0)
            sprites = IdleSprites;
        if (sprites == null || sprites.Length == 0)
            return null;

        return sprites[System.Math.Abs(frame) % sprites.Length];
    }

    /// <summary>
    /// Null when the frame has no hat placement.
    /// </summary>
    public ClothFrameData GetClothData(eChichenAction action, int frame)
    {
        List<ClothFrameData> cloth = GetCloth(action);
        if (cloth == null || frame < 0 || frame >= cloth.Count)
            return null;

        return cloth[frame];
    }

    /// <summary>
    /// Any frame of any action, for the pictures of the reveal and party windows.
    /// </summary>
    public Sprite GetRandomSprite()
    {
        List<Sprite> all = new List<Sprite>();
        Sprite[][] actions = { WalkSprites, EatSprites, IdleSprites, RunSprites, PopSprites, SleepSprites };
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i] != null)
                all.AddRange(actions[i]);
        }
        if (all.Count == 0)
            return null;

        return all[Random.Range(0, all.Count)];
    }

    Sprite[] GetSprites(eChichenAction action)
    {
        switch (action)
        {
            case eChichenAction.Walk:
            case eChichenAction.WalkHome:
            case eChichenAction.WalkShare:
                return WalkSprites;
            case eChichenAction.Eat:
                return EatSprites;
            case eChichenAction.Run:
                return RunSprites;
            case eChichenAction.Pop:
                return PopSprites;
            case eChichenAction.Sleep:
                return SleepSprites;
            default:
                return IdleSprites;
        }
    }

    List<ClothFrameData> GetCloth(eChichenAction action)
    {
        switch (action)
        {
            case eChichenAction.Walk:
            case eChichenAction.WalkHome:
            case eChichenAction.WalkShare:
                return WalkCloth;
            case eChichenAction.Eat:
                return EatCloth;
            case eChichenAction.Run:
                return RunCloth;
            case eChichenAction.Pop:
                return PopCloth;
            case eChichenAction.Sleep:
                return SleepCloth;
            default:
                return IdleCloth;
        }
    }

    static string RarityKey(int slot, eWorlds world, eWorldSide side)
    {
        return "CHICHEN_RARITY_" + world + "_" + slot + WorldSelector.getSideKey(side);
    }

    /// <summary>
    /// Rarity of the creature in a garden slot; a missing key reads 0, common, until prestige
    /// raises it.
    /// </summary>
    public static eChichenRarity GetRarity(int slot, eWorlds world, eWorldSide side)
    {
        return (eChichenRarity)PlayerPrefs.GetInt(RarityKey(slot, world, side));
    }

    public static void SetRarity(int slot, eWorlds world, eWorldSide side, eChichenRarity rarity)
    {
        PlayerPrefs.SetInt(RarityKey(slot, world, side), (int)rarity);
    }
}
