/*
 * Flies sprites from a point toward UI targets using two pools of CurvedAnimation objects, one for
 * currency particles and one for eggnergy particles. A spawn call configures the object at the
 * front of a pool, then dequeues it into Play, creating a new instance first when the pool is
 * empty. Each object returns to its pool through its AnimationEnd or AnimationReset event. Start
 * must have run before the static instance is used, and SpawnBunch spreads several spawns over
 * time with a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour
{
	/// <summary>
	/// The integer values index ParticleTargets directly, so that array needs an entry at every
	/// value that is used as a target.
	/// </summary>
	public enum eParticleTarget 
	{
		coins=0,
		gems=1,
		feed=2,
		chest=3,
		eggnergy=4
	};
	public static ParticleManager instance = null;
	public CurvedAnimation prefab;
	public CurvedAnimation eggnergyPrefab;
	public RectTransform CanvasRect;
	public Transform[] ParticleTargets;
	public Sprite[] ParticleSprites;
	
	public Queue <CurvedAnimation> currencyPool = new Queue<CurvedAnimation>();
	public Queue <CurvedAnimation> eggnergyPool = new Queue<CurvedAnimation>();
	/// <summary>
	/// Holds the emitter found under each eggnergy object; entries are added when objects are
	/// created and are not removed anywhere here.
	/// </summary>
	public Dictionary<CurvedAnimation , ParticleEmitter> eggnergyEmitters = new Dictionary<CurvedAnimation, ParticleEmitter>();
    /// <summary>
    /// Number of eggnergy animations started but not yet reset: raised in SpawnEggnergy and lowered
    /// when an object returns to its pool.
    /// </summary>
    public static int ActiveEggnergies;
	void Start () 
	{
		instance = this;
	}

	/// <summary>
	/// New objects go to the back of the queue, so Peek reaches the new one only when the pool was
	/// empty, which is the only case in which callers create one.
	/// </summary>
	void CreateNewObject()
	{
		currencyPool.Enqueue (GameObject.Instantiate (prefab));
		currencyPool.Peek ().transform.SetParent (transform);
		currencyPool.Peek ().transform.localScale = Vector3.one;
		currencyPool.Peek().AnimationEnd += EnqueueParticle;
		
		
	}
	
	void CreateNewEggnergyObject()
	{
		eggnergyPool.Enqueue (GameObject.Instantiate (eggnergyPrefab));
		eggnergyPool.Peek ().transform.SetParent (transform);
		eggnergyPool.Peek ().transform.localScale = Vector3.one;
		eggnergyPool.Peek().AnimationReset += EnqueueEggnergyParticle;
		// Passing true to GetComponentInChildren also finds an emitter on an inactive child.
		eggnergyEmitters.Add(eggnergyPool.Peek() ,eggnergyPool.Peek().GetComponentInChildren<ParticleEmitter>(true));
		// Each created eggnergy object subscribes its Interrupt to world changes, whether it is
		// pooled or playing.
		WorldSelector.NewWorldSelected += eggnergyPool.Peek().Interrupt;
		
	}

	/// <summary>
	/// Projects the object to screen space with Camera.main, then back onto the plane of CanvasRect
	/// with a null camera, giving a world-space point on the canvas.
	/// </summary>
	public Vector3 transformWorldToCanvas(Transform WorldObject)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint (WorldObject.position);
		Vector3 anchoredPos = Vector3.zero;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(CanvasRect,screenPos,null , out anchoredPos);

	
		return anchoredPos;
	}


	/// <summary>
	/// Example: steps 3 with delay 0.1 spawns at 0, 0.1 and 0.2 seconds; the first two carry
	/// intervalCallback, the last carries endCallback, and spawnCallback runs after each of the
	/// three. Steps of 0 or less spawn nothing, and because WaitForSeconds uses scaled time, a time
	/// scale of 0 stalls the bunch after its first spawn.
	/// </summary>
	private IEnumerator SpawnBunchRoutine(int steps , Vector3 position , Sprite iSprite , eParticleTarget Target ,float delay = 0.1f, System.Action endCallback = null ,System.Action intervalCallback = null , System.Action spawnCallback = null)
	{
		for(int i = 0 ; i < steps ; i++)
		{
			if(i == steps-1)
			{
				if(endCallback != null)
					instance.SpawnParticle(position ,iSprite ,Target,endCallback);
                else
                    instance.SpawnParticle(position, iSprite, Target);
            }
			else

			{
				if(intervalCallback != null)
					instance.SpawnParticle(position , iSprite , Target ,intervalCallback);
				else
				instance.SpawnParticle (position , iSprite , Target);
			}

			if(spawnCallback != null)
				spawnCallback();

			yield return new WaitForSeconds(delay);
		}
	}

	public void SpawnBunch(int steps , Vector3 ImagePosition , Sprite iSprite ,eParticleTarget Target , float delay  = 0.1f, System.Action endCallback = null , System.Action intervalCallback = null , System.Action spawnCallback = null)
	{
		StartCoroutine (SpawnBunchRoutine (steps, ImagePosition, iSprite, Target, delay, endCallback, intervalCallback, spawnCallback));
	}

	public void SpawnEggnergy(Vector3 origin ,Sprite iSprite,eParticleTarget target , eChichenRarity rarity , System.Action endCallBack = null)
	{
        ActiveEggnergies++;
		if (currencyPool.Count == 0)
			CreateNewObject ();

		if (eggnergyPool.Count == 0)
			CreateNewEggnergyObject ();

		if(endCallBack != null)
			eggnergyPool.Peek().endCall = endCallBack;
		

		
		if(iSprite != null)
		{						
			eggnergyPool.Peek().mRenderer.sprite = iSprite;
		}

		// Exactly one of the four particle children is switched on for each listed rarity, so
		// particles needs four entries; any other rarity leaves the previous setting in place.
		switch(rarity)
		{
		case eChichenRarity.common:
			eggnergyPool.Peek().particles[0].SetActive(true);
			eggnergyPool.Peek().particles[1].SetActive(false);
			eggnergyPool.Peek().particles[2].SetActive(false);
			eggnergyPool.Peek().particles[3].SetActive(false);
			break;
		case eChichenRarity.uncommon:
			eggnergyPool.Peek().particles[0].SetActive(false);
			eggnergyPool.Peek().particles[1].SetActive(true);
			eggnergyPool.Peek().particles[2].SetActive(false);
			eggnergyPool.Peek().particles[3].SetActive(false);
			break;
		case eChichenRarity.rare:
			eggnergyPool.Peek().particles[0].SetActive(false);
			eggnergyPool.Peek().particles[1].SetActive(false);
			eggnergyPool.Peek().particles[2].SetActive(true);
			eggnergyPool.Peek().particles[3].SetActive(false);
			break;
		case eChichenRarity.epic:
			eggnergyPool.Peek().particles[0].SetActive(false);
			eggnergyPool.Peek().particles[1].SetActive(false);
			eggnergyPool.Peek().particles[2].SetActive(false);
			eggnergyPool.Peek().particles[3].SetActive(true);
			break;
		default:
			break;
		}
		
		// Aims at CanvasManager's eggnergy target with z forced to 0.
		eggnergyPool.Dequeue ().Play (origin, new Vector3(CanvasManager.instance.GetEggnergyTarget().position.x, CanvasManager.instance.GetEggnergyTarget().position.y, 0), iSprite);
	}	
	
	public void SpawnParticle(Vector3 origin ,Sprite iSprite, eParticleTarget target , System.Action endCallBack = null)
	{
        if (currencyPool.Count == 0)
			CreateNewObject ();
		
		if (eggnergyPool.Count == 0)
			CreateNewEggnergyObject ();
		
		if(endCallBack != null)
			currencyPool.Peek().endCall = endCallBack;
		
		
		
		if(iSprite != null)
		{						
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}
		
		
		// The enum's integer value picks the target transform, so gems (1) flies to
		// ParticleTargets[1].
		currencyPool.Dequeue ().Play (origin, ParticleTargets[(int)target].position , iSprite);
	}	
	
	void EnqueueParticle (CurvedAnimation lAnimation) 
	{
		lAnimation.gameObject.SetActive (false);
		currencyPool.Enqueue (lAnimation);
	}

	/// <summary>
	/// Returning objects are hidden before they re-enter the queue, and the active eggnergy count
	/// drops by one.
	/// </summary>
	void EnqueueEggnergyParticle (CurvedAnimation lAnimation)
	{
		lAnimation.gameObject.SetActive (false);
		eggnergyPool.Enqueue (lAnimation);
        ActiveEggnergies--;
	}

}
