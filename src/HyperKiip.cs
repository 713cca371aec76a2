/*
 * Wraps Kiip reward moments: saving a moment subscribes to the finish and content events, the
 * poptart is shown when saving ends, and a kiipfeathers reward turns into gems delivered by one
 * particle.
 */
using System;
using UnityEngine;

public static class HyperKiip
{
	
	private static int LastRewardQuantity = 0;
	
	private static float lastRewardTimer = 0f;
	private static Action<bool> saveMomentHandler;
	private static Action<Kiip.Content> contentHandler;
	
	public static void CreateMoment (string momentName)
	{
		Kiip.saveMoment(momentName);
		Kiip.onSaveMomentFinishedEvent += OnSaveMomentFinishedEvent;
		Kiip.onContentEvent += KiipGiveReward;
	}

	private static void OnSaveMomentFinishedEvent (bool state)
	{
		Kiip.showPoptart();
	}

	private static void KiipGiveReward (Kiip.Content rewardValue)
	{
		Debug.Log("REWARD!");
		if((rewardValue.momentId == "kiipfeathers"))
		{
			// Rewards less than 10 seconds of real time apart are ignored, and zero means none has
			// been granted yet. The quantity is stored so AddReward can add it when the particle
			// arrives.
			if(lastRewardTimer == 0 || (lastRewardTimer + 10 < Time.realtimeSinceStartup))
			{
				LastRewardQuantity = rewardValue.quantity;
				Debug.Log("Feathers!!");
				lastRewardTimer = Time.realtimeSinceStartup;
				ParticleManager.instance.SpawnParticle(Vector3.zero, ParticleManager.instance.ParticleSprites[1], ParticleManager.eParticleTarget.gems, AddReward);
				
			}
			else
			{
				Debug.Log("Some mistake?");
			}
		}
		else
		{
			Debug.Log("Some mistake?");
		}
		
		Debug.Log(rewardValue.momentId);
		Debug.Log(rewardValue.quantity);
	}
	
	private static void AddReward ()
	{
		Inventory.AddGem(LastRewardQuantity);
	}
	
	private static void OnSavePremiumMomentFinishedEvent (bool state)
	{
		Kiip.showPoptart();
	}
}
