/*
 * Fills one pal slot. InjectData sets the name, sprite, weight text, level, price and optional
 * hat, and swaps the disabled view for the enabled one. SetRarity shows zero to three stars, and
 * DisableSlot swaps the views back. OnTap passes the stored ID, world, side, price and rarity to
 * whichever of the pals window or party selector is assigned.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class PalsSlot : MonoBehaviour
{
    [SerializeField] private PalsWindow palsWindow;
    [SerializeField] private PartySelector partySelector;
    [SerializeField] private Image ChichenImage;  
    [SerializeField] private TextMeshProUGUI chichenName;
    [SerializeField] private TextMeshProUGUI chichenWeight;
    [SerializeField] private TextMeshProUGUI chichenPrice;
    [SerializeField] private TextMeshProUGUI chichenLevel;

    [SerializeField] public eWorldSide side;

    [SerializeField] public Image Hat;

    private eWorlds world;
    private int ID;
    private int uniqueID;
    private eChichenRarity rarity;

    /// <summary>
    /// Passed as the index argument on tap. Nothing in this class sets it.
    /// </summary>
    public int ChildIndexID = 0;

    public GameObject EnabledParent;
    public GameObject DisabledSprite;


    public GameObject[] stars;
    public int Price = 0;
    public int WeightLevel = 0;
        
    public void InjectData(string name, Sprite skin, eWorlds iWorld, int iD, 
        int UniqueID, float weight, int price, eWorldSide iSide, int HatID = -1)
    {
        if (DisabledSprite != null)
        {
            DisabledSprite.SetActive(false);
        }
         
        if (EnabledParent != null)
        {
            EnabledParent.SetActive(true);
        }
        side = iSide;

        ID = iD;
        uniqueID = UniqueID;
        ChichenImage.sprite = skin;
        world = iWorld;
        chichenName.text = name; 
        // The weight text is read from stored data by ID, world and side, not from the weight
        // argument. That argument only feeds the level.
        chichenWeight.text = PalsWindow.GetPalWeigth(iD, world, side);        
       
        if(chichenLevel != null)
        { 
            // WeightLevel is only updated when a level label exists, so without one it keeps its
            // earlier value.
            WeightLevel = Feeder.GetGordiLevel(weight);
            chichenLevel.text = "<sprite=2> lv" + WeightLevel;                      
        }
        
        if(chichenPrice != null)
        { 
            chichenPrice.text = price.ToString() + "<sprite=0>";             
        }

        if(Hat != null)
        {
            // A negative HatID, including the default -1, hides the hat. Any other value is looked
            // up through ClothingManager.
            if(HatID >= 0)
            {
                Hat.enabled = true;
                Hat.sprite = ClothingManager.instance.GetHat(HatID);
            }
            else
            {
                Hat.enabled = false;
            }
        }

        // Price is stored even without a price label, because OnTap passes it on.
        Price = price;
    }

    /// <summary>
    /// Any rarity not matched, epic included, falls to default and shows all three stars. The stars
    /// array needs at least three entries.
    /// </summary>
    public void SetRarity(eChichenRarity rarity)
    {
        this.rarity = rarity;

        switch (rarity)
        {
            case eChichenRarity.common:
                stars[0].SetActive(false);
                stars[1].SetActive(false);
                stars[2].SetActive(false);

                break;
            case eChichenRarity.uncommon:
                stars[0].SetActive(true);
                stars[1].SetActive(false);
                stars[2].SetActive(false);
                break;
            case eChichenRarity.rare:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(false);
                break;
            default:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The stored data is not cleared, so a later tap still sends the last injected values.
    /// </summary>
    public void DisableSlot()
    {
        if (DisabledSprite != null)
        {
            DisabledSprite.gameObject.SetActive(true);
        }

        if (EnabledParent != null)
        {
            EnabledParent.SetActive(false);
        }
    }

    public void OnTap()
    {
        if (palsWindow != null)
        {
            palsWindow.EnableChichenSheet(ID, world, ChildIndexID,
            Price,
            rarity,
                side);        
        }
        

        // If both targets are assigned, both get the call. The party selector's object is
        // deactivated before its sheet is enabled.
        if (partySelector != null)
        {
            partySelector.gameObject.SetActive(false);
            partySelector.EnableChichenSheet(ID, uniqueID, world, ChildIndexID,
                Price,
                rarity,
                side);
        }
    }
}
