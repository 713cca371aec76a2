/*
 * Fills a grid of PalsSlot views for one world side and opens a character sheet for a chosen
 * chichen. Slot data comes from PalsWindow, ChichenRawData, ClothingManager and the world's
 * WorldData, and prices combine a base price for the rarity with a weight bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartySelector : MonoBehaviour 
{
	public Transform PalsParent;
	public PalsSlot[] slots;
	public ChichenCharSheet chichenSheet;
	
	public void DrawTable(eWorlds worldType , WorldData worldToDraw  , eWorldSide side)
	{
		// Slots are looked up lazily, including inactive children, and only when none were
		// assigned.
		if (slots == null || slots.Length == 0)
			slots = PalsParent.GetComponentsInChildren<PalsSlot> (true);

		for (int i = 0; i < slots.Length; i ++ )
		{
			// Slots below the world's population receive that pal's data and the rest are
			// disabled, so a population of 3 with 8 slots fills slots 0 to 2 and disables slots 3
			// to 7.
			if(i < WorldManager.GetWorldPopulation(worldType,side)  )
			{		
				int chichenType = PalsWindow.GetPalChichenType(i , worldType , side);
				// Turning an active slot off and on again makes it run OnDisable and OnEnable
				// before new data is injected.
				slots[i].gameObject.SetActive(false);
				slots[i].gameObject.SetActive(true);
				
				slots[i].InjectData (PalsWindow.GetPalChichenName(i , worldType , side) , worldToDraw.GetDataByUniqueId(chichenType).IdleSprites[0] , worldType , i , chichenType , PalsWindow.GetPalWeigthRaw(i,worldType , side) , GetPrice (PalsWindow.GetPalWeigthRaw (i, worldType, side), ChichenRawData.GetRarity (i, worldType, side)) , side , ClothingManager.instance.GetChichenHatId(i ,worldType, side));
				slots[i].SetRarity(ChichenRawData.GetRarity (i , worldType , side));
			}
			else
			{
				slots[i].gameObject.SetActive(false);
				slots[i].gameObject.SetActive(true);
				slots[i].DisableSlot ();
			}

		}
	}

	/// <summary>
	/// The price is the base for the rarity plus a weight bonus, both taken from PalsWindow.
	/// </summary>
	public static int GetPrice(float Weight , eChichenRarity rarity)
	{
		int Price = PalsWindow.GetBasePrice (rarity);
		Price += PalsWindow.GetWeightBonus (Weight);
		return Price;
	}

	public void EnableChichenSheet(int ID , int UniqueID , eWorlds world , int Index, int price , eChichenRarity rarity , eWorldSide side)
	{
		// The shop closes before the sheet opens, and description entries 0, 1 and 2 fill the
		// sheet's three text fields.
		CanvasManager.instance.DisableShop ();
		WorldData worldData = WorldManager.GetWorldData (world);
		chichenSheet.EnableSheet (ID , world , worldData.GetDataByUniqueId (UniqueID).GetRandomSprite (), PalsWindow.GetPalChichenName (Index, world, side), PalsWindow.GetPalWeigth (Index, world, side), PalsWindow.GetPalDescription (Index , world , 0 , side), PalsWindow.GetPalDescription (Index, world, 1, side), PalsWindow.GetPalDescription (Index, world, 2, side), rarity, price , side);
	}
}
