using System;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Offers side B of a world for gems. Yes pays, unlocks the side and calls back the buyer; too few
/// gems opens the shop instead. No just closes.
/// </summary>
public class NewSidePurchaser : UIGroup
{
    [SerializeField] TMPro.TextMeshProUGUI priceLabel;
    [SerializeField] int Price = 20;

    eWorlds world;
    Action boughtCallback;

    public void EnablePurchaser(eWorlds world, Action onBought)
    {
        this.world = world;
        boughtCallback = onBought;
        priceLabel.text = Price + Emojier.GetEmoji(eEmoji.gem);
        EnableGroup();
    }

    public void YesAnswer()
    {
        if (Inventory.PurchaseWithGems(Price))
        {
            WorldManager.UnlockWorld(world, eWorldSide.B);
            Analytics.CustomEvent("SideUnlocked_" + world.ToString());
            DisableGroup();
            if (boughtCallback != null)
                boughtCallback();
        }
        else
        {
            CanvasManager.instance.EnableShop();
        }
    }

    public void NoAnswer()
    {
        DisableGroup();
    }
}
