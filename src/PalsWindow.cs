/*
 * Draws the pals table for one world and side, and offers static accessors for each pal's stored
 * data. DrawTable shows each slot whose index is unlocked and fills it from PlayerPrefs keys built
 * from world, index and side key, with sprites taken from the WorldData passed in. Prices add a
 * rarity base to a weight bonus from the feed table. EnableChichenSheet closes the shop and opens
 * the character sheet with the name, weight and three descriptions read by index.
 */
using UnityEngine.UI;
using UnityEngine;

public class PalsWindow : MonoBehaviour
{        
    public Transform PalsParent;
    public PalsSlot[] slots;
    public ChichenCharSheet chichenSheet;

    public void DrawTable(eWorlds worldType, WorldData worldToDraw,eWorldSide side)
    {
        

        // Slots are gathered once from PalsParent, inactive ones included, only when none were
        // assigned. A non-empty array is reused as is.
        if (slots == null || slots.Length == 0)
        {
            slots = PalsParent.GetComponentsInChildren<PalsSlot>(true);            
        }

        Debug.Log("////////////////");
        Debug.Log(WorldManager.GetWorldPopulation(eWorlds.Forest, eWorldSide.B));

        for (int i = 0; i < slots.Length; i++)
        {
            // Slot index i serves as the pal's ID in every key, so slot order must follow stored
            // pal order.
            if (isPalUnlocked(i, worldType, side))
            {
                // The stored type is the unique ID used to fetch a sprite from worldToDraw. It is
                // also passed to the slot as its unique ID.
                int type = GetPalChichenType(i, worldType,
                side);

                slots[i].gameObject.SetActive(true);
                
                // The trailing -1 hides the slot's hat.
                slots[i].InjectData(GetPalChichenName(i, worldType, side), worldToDraw.GetDataByUniqueId(type).GetRandomSprite(), worldType, i, type, GetPalWeigthRaw(i, worldType, side), 
                    GetPrice(GetPalWeigthRaw(i, worldType, side), ChichenRawData.GetRarity(i, worldType, side)), side, -1);

                slots[i].SetRarity(ChichenRawData.GetRarity(i, worldType, side));
            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Example: a rare pal (base 100) whose weight bonus rounds to 12 costs 112.
    /// </summary>
    public static int GetPrice(float Weight, eChichenRarity rarity)
    {
        int baseprice =  GetBasePrice(rarity);
        baseprice += GetWeightBonus(Weight);
        return baseprice;
    }

    public static void SetPalWeigth(int iD, eWorlds iWorld, float WeigthToSet)
    {
        // The key uses WorldManager.currentSide rather than a side argument, so it matches
        // GetPalWeigthRaw only when that side is current.
        PlayerPrefs.SetFloat("GARDEN_CHICHEN_SCALE_NAME_" + iWorld + "_" + iD + WorldSelector.getSideKey(WorldManager.currentSide), WeigthToSet);
    }

    public static int GetWeightBonus(float Weight)
    {
        // Levels are read as 1-based, so level 1 reads row 0. The level must be at least 1 and
        // within the feed table.
        int index = Feeder.GetGordiLevel(Weight) - 1;

        // The weight's place between the row's min and max scale maps linearly onto bonus-5 to
        // bonus+5, and InverseLerp clamps to the ends. Example: bonus 20 with min 1 and max 2
        // gives 20 at weight 1.5 and 25 at weight 2.
        float res = Mathf.Lerp(Google2u.FeedData.Instance.Rows[index]._bonus - 5,
            Google2u.FeedData.Instance.Rows[index]._bonus + 5,
            Mathf.InverseLerp(Google2u.FeedData.Instance.Rows[index]._minScale,
                Google2u.FeedData.Instance.Rows[index]._maxScale, Weight));

        return Mathf.RoundToInt(res);

    }

    // GET CHICHEN PRICE
    public static int GetBasePrice(eChichenRarity rarity)
    {
        // Any rarity outside the four listed cases is priced like common.
        switch(rarity)
        {
            case eChichenRarity.common:
                return 50;
            case eChichenRarity.uncommon:
                return 75;
            case eChichenRarity.rare:
                return 100;
            case eChichenRarity.epic:
                return 110;
            default:
                return 50;
        }
    }

    // GET CHICHEN UNLOCKED
    public static bool isPalUnlocked(int iD, eWorlds iWorld, eWorldSide side)
    {
        // An index at or beyond the world's population for that side counts as locked, even if a
        // key exists.
        if(iD >= WorldManager.GetWorldPopulation(iWorld,side))
        {
            return false;
        }

        // Unlocked means the type key exists; GetPalChichenType reads its value.
        return PlayerPrefs.HasKey("GARDEN_CHICHEN_" + iWorld + "_" + iD + WorldSelector.getSideKey(side));
    }

    // GET CHICHEN TYPE
    public static int GetPalChichenType(int iD, eWorlds iWorld,eWorldSide side)
    {
        // Returns 0 when the key is missing, the PlayerPrefs.GetInt default.
        return PlayerPrefs.GetInt("GARDEN_CHICHEN_" + iWorld + "_" + iD + WorldSelector.getSideKey(side));
    }

    /// <summary>
    /// Removing the key makes GetPalChichenName fall back to the generated name.
    /// </summary>
    public static void DeleteCustomName(int iD, eWorlds iWorld, eWorldSide side)
    {
        if (PlayerPrefs.HasKey(iWorld + "_CUSTOMNAME_" + iD + WorldSelector.getSideKey(side)))
        {            
            PlayerPrefs.DeleteKey(iWorld + "_CUSTOMNAME_" + iD + WorldSelector.getSideKey(side));
        }
    }

    public static void SetCustomName(int iD, eWorlds iWorld, string customName, eWorldSide side)
    {
        PlayerPrefs.SetString(iWorld + "_CUSTOMNAME_" + iD + WorldSelector.getSideKey(side), customName);
    }

    public static string GetPalChichenName(int iD, eWorlds iWorld, eWorldSide side)
    {
        // A custom name overrides the generated one. Otherwise the stored name index picks an
        // English row in Names, and row 0 is used when no index is stored.
        if (PlayerPrefs.HasKey(iWorld + "_CUSTOMNAME_" + iD + WorldSelector.getSideKey(side)))
        {            
            return PlayerPrefs.GetString(iWorld + "_CUSTOMNAME_" + iD + WorldSelector.getSideKey(side));
        }
        else
        {
            
            return Google2u.Names.Instance.Rows[PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_" + iWorld + "_" + iD+ WorldSelector.getSideKey(side))]._EN;
        }
    }

    public static int GetPalChichenNameRaw(int iD, eWorlds iWorld, eWorldSide side)
    {        
        return (PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_" + iWorld + "_" + iD  + WorldSelector.getSideKey(side)));        
    }

    public static string GetPalWeigth(int iD, eWorlds iWorld, eWorldSide side)
    {
        // Formats the raw stored weight through Feeder for display.
        return Feeder.GetFakeWeigth(GetPalWeigthRaw(iD, iWorld, side));
    }

    public static float GetPalWeigthRaw(int iD, eWorlds iWorld, eWorldSide side)
    {        
        // Returns 0 when the weight was never written.
        return (PlayerPrefs.GetFloat("GARDEN_CHICHEN_SCALE_NAME_" + iWorld + "_" + iD + WorldSelector.getSideKey(side)));
    }

    public static string GetPalDescription(int iD, eWorlds iWorld, int DescriptionID, eWorldSide side)
    {
        // DescriptionID 0 uses the bare key and other IDs append an underscore and the ID. For
        // example, pal 3 with description 2 reads the key ending in 3_2 plus the side key.
        string desc = DescriptionID == 0 ? string.Empty : "_" + DescriptionID.ToString();
        // Language 1 selects the ESP column. Language 0 and any other ID use EN.
        switch (LanguageWizard.GetCurrentLanguageID())
        {
            case 0:
                return Google2u.Descriptions.Instance.Rows[PlayerPrefs.GetInt("GARDEN_CHICHEN_DESCRIPTION" + iWorld + "_" + iD +desc+ WorldSelector.getSideKey(side))]._EN;

            case 1:                
                return Google2u.Descriptions.Instance.Rows[PlayerPrefs.GetInt("GARDEN_CHICHEN_DESCRIPTION" + iWorld + "_" + iD + desc + WorldSelector.getSideKey(side))]._ESP;
            default:
                return Google2u.Descriptions.Instance.Rows[PlayerPrefs.GetInt("GARDEN_CHICHEN_DESCRIPTION" + iWorld + "_" + iD + desc + WorldSelector.getSideKey(side))]._EN;
        }        
    }

    /// <summary>
    /// Like GetPalDescription, this takes its side key from the side given.
    /// </summary>
    public static int GetPalRawDescription(int iD, eWorlds iWorld, int DescriptionID, eWorldSide side)
    {
        string desc = DescriptionID == 0 ? string.Empty : "_" + DescriptionID.ToString();
        return PlayerPrefs.GetInt("GARDEN_CHICHEN_DESCRIPTION" + iWorld + "_" + iD + desc +WorldSelector.getSideKey(side));        
    }

    public void EnableChichenSheet(int ID, eWorlds world, int Index, int price, eChichenRarity rarity,eWorldSide side)
    {
        CanvasManager.instance.DisableShop();
        
        // The sprite is looked up by ID in the world data, while the name, weight and descriptions
        // 0 to 2 are read by Index.
        WorldData data = WorldManager.GetWorldData(world);
        chichenSheet.EnableSheet(ID, world,data.GetDataByUniqueId(ID).GetRandomSprite(),
            GetPalChichenName(Index, world,side),
            GetPalWeigth(Index,world,side),
            GetPalDescription(Index, world, 0, side),
            GetPalDescription(Index, world, 1, side),
            GetPalDescription(Index, world, 2, side),
            rarity,price,side);
    }

    
}
