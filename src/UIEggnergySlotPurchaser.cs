/*
 * Offers three choices once eggnergy reaches its limit: buy a locked egg slot, spend one gem to
 * open an egg, or drop the egg for ten coin particles. Each successful choice hides the group, and
 * FixedUpdate hides it as soon as eggnergy leaves the limit.
 */
using UnityEngine;

public class UIEggnergySlotPurchaser : UIGroup
{

    public override void EnableGroup()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);

        }
    }


    public void CallPurchaser()
    {
        // The purchase window passes the bought slot index back to SlotPurchasedCallBack.
        CanvasManager.instance.EnableSlotPurchaserCallback(EggsManager.instance.GetNextLockedSlotID(), SlotPurchasedCallBack);

    }

    public void ForceEggOpener()
    {
        // The gem is spent only if affordable. Otherwise the shop opens and the group stays shown.
        if (Inventory.PurchaseWithGems(1))
        {
            EggsManager.instance.FakeOpenEgg();
            gameObject.SetActive(false);
        }
        else
        {
            CanvasManager.instance.EnableShop();
        }

    }

    public void ForgetEgg()
    {
        UserStats.ResetEggnergy();
        gameObject.SetActive(false);
        // Both callbacks are GiveCoin, so each call adds a single coin.
        ParticleManager.instance.SpawnBunch(10, new Vector3(0, -5.1f, 0), ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, 0.1f, GiveCoin,GiveCoin);

    }

    public void GiveCoin()
    {
        Inventory.AddCoins(1);
        SoundManager.PlayRandomCoinSound();
    }



    public void SlotPurchasedCallBack(int slotIndex)
    {
        // Eggnergy is reset before the egg is placed in the bought slot.
        UserStats.ResetEggnergy();
        EggsManager.instance.AddEggAtIndex(WorldManager.currentWorld, slotIndex);
        gameObject.SetActive(false);



    }

    private void FixedUpdate()
    {
        if (UserStats.eggnergy != UserStats.GetLimitEggnergy())
        {
            gameObject.SetActive(false);
        }
    }
}
