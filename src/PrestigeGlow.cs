/*
 * Shows a glow around a chichen that follows its size and rarity. On each physics tick it rescales
 * both particle systems when the target's x scale changes. When the rarity changes, it hides the
 * glow for common chichens or shows it tinted with the gradient for that rarity. Start caches the
 * color-over-lifetime modules that FixedUpdate writes to.
 */
using UnityEngine;

public class PrestigeGlow : MonoBehaviour {

    public ChichenController targetController;

    public ParticleSystem pSystem;
    public ParticleSystem childSystem;

    public eChichenRarity targetRarity;
    public Transform targetTransform;

    float lastScale;
    /// <summary>
    /// Forces the rarity branch to run on the first tick, even if the serialized targetRarity
    /// already matches.
    /// </summary>
    bool Initilized;

    public Gradient UncommonLifetimeColor;
    public Gradient RareLifetimeColor;
    public Gradient EpicLifetimeColor;

    ParticleSystem.ColorOverLifetimeModule colorOverLifeTimeController;
    ParticleSystem.ColorOverLifetimeModule colorOverLifeTimeChildController;

    void Start () {
        colorOverLifeTimeController = pSystem.colorOverLifetime;
        colorOverLifeTimeChildController = childSystem.colorOverLifetime;
    }
	
	void FixedUpdate () {
        if (lastScale != targetTransform.localScale.x)
        {
            lastScale = targetTransform.localScale.x;

            // The target's scale is mapped to 0..1 between the level 1 minimum and the level 10
            // maximum, then to 0.9..2.5; halfway gives 1.7, and values outside the range are
            // clamped.
            pSystem.transform.localScale = Mathf.Lerp(0.9f, 2.5f, Mathf.InverseLerp(Feeder.GetMinScaleWithLevel(1), Feeder.GetMaxScaleWithLevel(10), targetTransform.localScale.x)) * Vector3.one;
            childSystem.transform.localScale = pSystem.transform.localScale;
        }

        if (targetController.rarity != targetRarity || !Initilized)
        {
            Initilized = true;
            targetRarity = targetController.rarity;

            switch (targetRarity)
            {
                
                case eChichenRarity.common:
                    pSystem.gameObject.SetActive(false);
                    break;

                case eChichenRarity.uncommon:
                    pSystem.gameObject.SetActive(true);
                    // The module struct wraps the particle system, so assigning through the cached
                    // copy changes the live system.
                    colorOverLifeTimeController.color = UncommonLifetimeColor;
                    colorOverLifeTimeChildController.color = UncommonLifetimeColor;
                    break;
                case eChichenRarity.rare:
                    pSystem.gameObject.SetActive(true);
                    colorOverLifeTimeController.color = RareLifetimeColor;
                    colorOverLifeTimeChildController.color = RareLifetimeColor;
                    break;
                case eChichenRarity.epic:
                    pSystem.gameObject.SetActive(true);
                    colorOverLifeTimeController.color = EpicLifetimeColor;
                    colorOverLifeTimeChildController.color = EpicLifetimeColor;
                    break;
            }
        }
    }

}
