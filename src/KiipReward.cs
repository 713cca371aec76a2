/*
 * Shows a tappable reward image, sets the next reward date four hours ahead and counts taps. Each
 * tap swaps the sprite, plays a sound and spawns particle bunches whose callbacks add coins. Once
 * the taps reach a random threshold, the object hides itself and creates the "daily_reward"
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class KiipReward : MonoBehaviour {

    public ScaleTweener rewardChichenTween;
    public Sprite SleepyChichen;
    public Sprite ScaredChichenOne;
    public Sprite ScaredChichenTwo;
    public Sprite ChichenHitted;
    public Image GoldenImageComp;

    private int TapsCount = 0;
    private int TapsToTrigger = 5;
    /// <summary>
    /// The time until which the hit sprite stays shown; after it passes, FixedUpdate switches to a
    /// scared sprite.
    /// </summary>
    private float LastHittedTime = 0;
    
    public void EnableReward(int RewardCount) {
        GoldenImageComp.sprite = SleepyChichen;
        gameObject.SetActive(true);
        TapsCount = 0;
        // Integer Random.Range excludes its upper bound, so 5 to 9 taps are needed.
        TapsToTrigger = Random.Range(5, 10);
        DateEvents.UpdateDatePair("NEXTGOLDDATE", UnbiasedTime.Instance.Now().AddHours(4));
    }

    void FixedUpdate() {
        
        if (TapsCount > 0) {

            if (LastHittedTime < Time.time) {
                // Even tap counts show the first scared sprite and odd counts the second.
                GoldenImageComp.sprite = TapsCount%2 ==0 ? ScaredChichenOne: ScaredChichenTwo;
            }
            if (TapsCount >= TapsToTrigger) {
                gameObject.SetActive(false);
                TriggerReward();
            }
            
        }
        
    }

    private void TriggerReward() {
        HyperKiip.CreateMoment("daily_reward");
    }

    private void AddReward() {
    }

    private void AddRewardCoins() {
        // Adds 1 or 2 coins, because the upper bound is exclusive.
        Inventory.AddCoins(Random.Range(1,3));
    }

    public void OnChichenTap() {
        LastHittedTime = Time.time + .1f;
        GoldenImageComp.sprite = ChichenHitted;


        SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Tap_chichen2);

        TapsCount+=1;
        rewardChichenTween.PlayTween();
        // Spawns 1 to 3 bunches per tap.
        for (int i = 0, bunches = Random.Range(1, 4); i < bunches; i++) {
            ParticleManager.instance.SpawnBunch(3, GoldenImageComp.transform.position, ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, .1f, AddRewardCoins, AddRewardCoins);
        }
    }
}
