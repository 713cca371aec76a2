/*
 * A tappable coin or gem drop. On enable it clamps x to the range -2.4 to 2.4 and subscribes to
 * garden close and forced despawn. A tap spawns a coin-target particle carrying the reward
 * callback, plays effects, hides the object and raises Tapped. Despawn detaches the handlers and
 * raises Tapped without hiding the object.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Gold : Dropeable{
    public bool isGold = true;
	public bool canDespawn = true;
    public UnityEngine.Events.UnityEvent Tapped;
    System.Action goldAction;
    void OnEnable() {
        Garden.GardenClosed += Despawn;
        Garden.ForceDespawnObjects += Despawn;
        // For example, x = 3 becomes 2.4 and x = -3 becomes -2.4.
        if (transform.position.x < -2.4f) {
            transform.position = new Vector3(-2.4f, transform.position.y, transform.position.z);
        } else if (transform.position.x > 2.4f) {
            transform.position = new Vector3(2.4f, transform.position.y, transform.position.z);
        }
    }
    
    void OnDisable() {
        Garden.GardenClosed -= Despawn;
        Garden.ForceDespawnObjects -= Despawn;
    }

    public override void OnDrop() {
        // The int overload of Random.Range excludes its upper bound, so the quantity is 1 to 4.
        Quantity = Random.Range(1, 5);
    }

    public override void OnTap() {
        // A gold drop grants its coins and a gem drop its gem; the callback is cached once and
        // reused.
        if (isGold) {
            if (goldAction == null) {
                goldAction = AddGold;
            }
        } else {
            if (goldAction == null) {
                goldAction = AddGem;
            }
        }

        // The cached action is handed to the particle as its callback rather than run here.
        ParticleManager.instance.SpawnParticle(transform.position, ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, goldAction);
        GameEmmiterController.instance.EmmitAtPosition(eEmitterType.GoldTap, transform.position);
		SoundManager.PlayRandomCoinSound ();
        gameObject.SetActive(false);
        if (Tapped != null) {
            Tapped.Invoke();
        }
    }

    /// <summary>
    /// Removes its handlers itself, since it can run while the object is still enabled. Removing
    /// them again in OnDisable does no harm.
    /// </summary>
    public void Despawn() {
        Garden.GardenClosed -= Despawn;
        Garden.ForceDespawnObjects -= Despawn;
        if (Tapped != null) {
            Tapped.Invoke();
        }
    }

    void AddGem() {
        Inventory.AddGem(1);
		SoundManager.PlayRandomGemSound ();
    }

    void AddGold() {
        // Grants the drop's Quantity in coins, while a gem drop always grants one gem.
        Inventory.AddCoins(Quantity);
        SoundManager.PlayRandomTapCoinSound();
    }

    public void ForceDestroy() {
        Destroy(gameObject);
    }
}
