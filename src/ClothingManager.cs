/*
 * Loads hat sprites on demand and keeps each chicken's chosen hat index in PlayerPrefs under a key
 * built from world, chicken id and side. Awake sets the static instance and allocates the cache,
 * so it must run before any lookup. GetHat loads a slot from Resources the first time it is asked
 * for. SetChichenHat saves the choice and then raises HatsChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothingManager : MonoBehaviour
{
    public delegate void HatEvent();

    public Sprite[] hats;
    public Sprite Empty;
    public static ClothingManager instance;

    public static HatEvent HatsChanged;
    int hatCount = 11;

    void Awake()
    {
        instance = this;

        hats = new Sprite[hatCount];
    }

    public Sprite GetHat(int index)
    {
        // Out-of-range indices fall back to hat 0, including the -1 that GetChichenHatId returns;
        // with hatCount 11 the valid range is 0 to 10.
        if (index >= hatCount || index < 0){
            index = 0;
        }
        if (hats[index] == null)
        {
            hats[index] = Resources.Load<Sprite>("ClothesTesting/hat-" + index);
        }

        return hats[index];
    }

    public Sprite GetChichenHat(int chichenID, eWorlds world, eWorldSide side)
    {
        // A chicken with no saved key reads the GetInt default of 0, so it shows hat 0; use HasHat
        // or GetChichenHatId to tell "no hat" apart.
        return GetHat(PlayerPrefs.GetInt("HAT_" + world + "_" + chichenID + "_" + side));
    }

    public bool HasHat(int chichenID, eWorlds world, eWorldSide side)
    {
        return PlayerPrefs.HasKey("HAT_" + world + "_" + chichenID + "_" + side);
    }

    public void ClearChichenHat(int chichenID, eWorlds world, eWorldSide side)
    {
        PlayerPrefs.DeleteKey("HAT_" + world + "_" + chichenID + "_" + side);
    }

    public int GetChichenHatId(int chichenID, eWorlds world, eWorldSide side)
    {
        if (HasHat(chichenID, world, side))
        {
            return PlayerPrefs.GetInt("HAT_" + world + "_" + chichenID + "_" + side);
        }
        return -1;
    }

    public void SetChichenHat(int chichenID, eWorlds world, eWorldSide side, int hatIndex)
    {
        PlayerPrefs.SetInt("HAT_" + world + "_" + chichenID + "_" + side, hatIndex);
        if (HatsChanged != null)
        {
            HatsChanged();
        }
    }

    public bool isHatUnlocked(int index)
    {
        return PlayerPrefs.HasKey("HATUNLOCKED_" + index);
    }
}
