/*
 * Pays out gems as a particle burst from a pressed button: the button is disabled, a tutorial flag
 * stored, and particle callbacks add gems, play sounds, tween, then hide this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemGiver : MonoBehaviour
{
	public ScaleTweener tween;

	public void GiveGems (Button buttonGiver)
	{
		PlayerPrefs.SetInt("SLOT_TUTORIAL", 1);
		buttonGiver.interactable = false;
		ParticleManager.instance.SpawnBunch(15, buttonGiver.transform.position, ParticleManager.instance.ParticleSprites[1], ParticleManager.eParticleTarget.gems, 0.07f, AddSingleGem, EndGemGiving, TriggerTween);
	}
	
	public void AddSingleGem ()
	{
		Inventory.AddGem (1);
		SoundManager.PlayRandomGemSound ();
	}

	public void EndGemGiving ()
	{
		Inventory.AddGem (1);
		SoundManager.PlayRandomCoinSound ();
		gameObject.SetActive (false);
	}

	public void TriggerTween ()
	{
		tween.PlayTween();
	}
}
