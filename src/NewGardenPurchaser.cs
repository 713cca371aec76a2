/*
 * Popup offering to unlock the current world for gems. EnableGroup fills the title and badge, then
 * prices each world from its predecessor through GetDiscount, which may halve the price or make it
 * free and swaps the lock icon. YesAnswer spends the price; on success it unlocks side A, loads
 * the world and sends an analytics event, otherwise it opens the shop. NoAnswer sends the player
 * back to Forest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class NewGardenPurchaser : UIGroup {

    [SerializeField]
    ScaleTweener tween;
    [SerializeField] Image worldImage;
    [SerializeField] TMPro.TextMeshProUGUI priceLabel;
    [SerializeField] TMPro.TextMeshProUGUI titleLabel;
    [SerializeField] TMPro.TextMeshProUGUI discountLabel;
    [SerializeField] GameObject BigLock;
    [SerializeField] GameObject SmallLock;

    /// <summary>
    /// Starting values only; EnableGroup overwrites both each time the popup opens.
    /// </summary>
    int Price = 5;
    eCurrencyType priceType = eCurrencyType.gem;


    public override void EnableGroup()
    {
        titleLabel.color = WorldManager.GetWorldColor (WorldManager.currentWorld);
        titleLabel.text = WorldManager.GetWorldName(WorldManager.currentWorld);
        base.EnableGroup();
        worldImage.sprite = WorldManager.GetWorldBadge(WorldManager.currentWorld);
        tween.PlayTween ();
        // The big lock is the default here; GetDiscount switches to the small lock when a discount
        // applies.
        SmallLock.SetActive(false);
        BigLock.SetActive(true);
        // Each world's base price depends on the previous world in the chain: Forest, then Caves,
        // Dungeon, Temple, Darkness, Ice, Family.
        if (WorldManager.currentWorld == eWorlds.Caves)
        {
            Price = GetDiscount(eWorlds.Forest, 12);  
            priceType = eCurrencyType.gem;
        }
        else if (WorldManager.currentWorld == eWorlds.Dungeon)
        {
            Price = GetDiscount(eWorlds.Caves, 30);
            priceType = eCurrencyType.gem;
        }
        else if (WorldManager.currentWorld == eWorlds.Temple)
        {
            Price = GetDiscount(eWorlds.Dungeon, 40);
            priceType = eCurrencyType.gem;
        }
        else if (WorldManager.currentWorld == eWorlds.Darkness)
        {
            Price = GetDiscount(eWorlds.Temple, 50);
            priceType = eCurrencyType.gem;
        }
        else if (WorldManager.currentWorld == eWorlds.Ice)
        {
            Price = GetDiscount(eWorlds.Darkness, 50);
            priceType = eCurrencyType.gem;
        }
        else if (WorldManager.currentWorld == eWorlds.Family)
        {
            Price = GetDiscount(eWorlds.Ice, 50);
            priceType = eCurrencyType.gem;
        }
        else
        {
            // Any world not listed gets a flat 50 with no discount check, so the big lock stays.
            Price = 50;
            priceType = eCurrencyType.gem; 
        }
        if(Price == 0)
        {
            priceLabel.text = LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.general_free);
        }
        else
        {
            priceLabel.text = Price + Emojier.GetEmoji(eEmoji.gem);
        }
        
    }

    public int GetDiscount(eWorlds DiscountWorld, int originalPrice)
    {
        // Example for Dungeon with base 30: once Caves side A reaches the population limit, the
        // label shows 30 and the price becomes 15. If Caves is also finished, the price becomes 0.
        // Integer division rounds down.
        if (WorldManager.GetWorldPopulation(DiscountWorld, eWorldSide.A) >= WorldManager.WorldsPopulationLimit)
        {
            SmallLock.SetActive(true);
            BigLock.SetActive(false);
            discountLabel.text = originalPrice + "<sprite=1>";
            if (WorldManager.isWorldFinished (DiscountWorld)) {
                return 0;
            }
            return originalPrice / 2;
        }
        return originalPrice;
    }
    public void YesAnswer()
    {
        if (priceType == eCurrencyType.coin)
        {
            if (Inventory.PurchaseWithCoins(Price))
            {
                WorldManager.UnlockWorld(WorldManager.currentWorld, eWorldSide.A);
                  WorldSelector.instance.LoadWorld(WorldManager.currentWorld);
                Analytics.CustomEvent("WorldUnlocked_" + WorldManager.currentWorld.ToString());
            }
            else
            {
                CanvasManager.instance.EnableShop();
            }
        }
        else if (priceType == eCurrencyType.gem)
        {
            // On success the analytics event is named from the enum, for example
            // WorldUnlocked_Caves.
            if (Inventory.PurchaseWithGems(Price))
            {
                WorldManager.UnlockWorld(WorldManager.currentWorld, eWorldSide.A);
                  WorldSelector.instance.LoadWorld(WorldManager.currentWorld);
                Analytics.CustomEvent("WorldUnlocked_" + WorldManager.currentWorld.ToString());
            }
            else
            {
                CanvasManager.instance.EnableShop();
            }
        }
    }
    public void NoAnswer()
    {
        // Declining leaves the current world locked and loads Forest instead.
        WorldSelector.instance.LoadWorld (eWorlds.Forest);
    }
}
