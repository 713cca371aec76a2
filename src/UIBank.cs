/*
 * A bank panel with two exchanges: 1000 coins for 1 gem, and 1 gem for 300 coins. A card the
 * player can't afford is made non-interactable and dimmed to alpha 0.8. The cards are redrawn on
 * enable, after each purchase attempt and when a reward lands.
 */
using UnityEngine;
using Tweenables.Primitives;

public class UIBank : UIGroup
{
    public CanvasGroup CoinsToGemsGroup;
    public CanvasGroup GemsToCoinsGroup;
    public CanvasGroup SecondOffer;

    private void OnEnable()
    {
        DrawCards();

    }

    void DrawCards()
    {
        if (Inventory.CanUseCoins(1000))
        {
            EnableGroup(CoinsToGemsGroup);
        }
        else
        {
            DisableGroup(CoinsToGemsGroup);
        }

        if (Inventory.CanUseGems(1))
        {
            EnableGroup(GemsToCoinsGroup);
        }
        else
        {
            DisableGroup(GemsToCoinsGroup);
        }
    }

    void DisableGroup(CanvasGroup group)
    {
        group.interactable = false;
        group.alpha = 0.8f;
    }

    void EnableGroup(CanvasGroup group)
    {
        group.interactable = true;
        group.alpha = 1f;
    }

    public void ChangeGoldForGems(Transform Caller)
    {
        //Give Particle
        if (Inventory.PurchaseWithCoins(1000))
        {
            // The gem is granted only in the particle callback, so the balance changes when the
            // particle arrives.
            ParticleManager.instance.SpawnParticle(Caller.position, null, ParticleManager.eParticleTarget.gems, GiveGems);
        }
        // The cards are redrawn whether or not the purchase went through.
        DrawCards();
    }

    public void ChangeGemsForGold(Transform Caller)
    {
        //Give Particle

        if (Inventory.PurchaseWithGems(1))
        {
            ParticleManager.instance.SpawnParticle(Caller.position, null, ParticleManager.eParticleTarget.coins, GiveCoins);
        }

        DrawCards();
    }

    void GiveGems()
    {
        Inventory.AddGem(1);
        SoundManager.PlayRandomGemSound();
        DrawCards();
    }

    void GiveCoins()
    {
        // The rates are uneven: 1 gem yields 300 coins, while 1 gem costs 1000 coins.
        Inventory.AddCoins(300);
        DrawCards();

    }
}
