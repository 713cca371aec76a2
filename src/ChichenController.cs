/*
 * Drives a chicken's behaviour through three delegate tables indexed by eChichenAction (start, end
 * and interrupt handlers), which action components register into. CallAction runs the current
 * action's interrupt and then the new action's start handler; None means pick Walk, Eat or Idle at
 * random. InjectSpriterData sets a chicken up for a spawn ID, deriving rarity and starting HP,
 * then restarts its behaviour. Tap and ChichenKilled notify outside listeners, and a kill can also
 * spawn gold.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

public class ChichenController : MonoBehaviour
{
    [UnityEngine.SerializeField]
    public ChichenSpriter spriter;
    [UnityEngine.SerializeField]
    public ChichenAgent agent;
    [UnityEngine.SerializeField]
    public ChichenStats stats;
    public delegate void ActionCall();
    public delegate void DefinedActionCall(eChichenAction definedAction);
    public int DropValue;
    public string chichenName;
    public Transform targetNode;
    public ChichenRawData data;
    public int SpawnID;
    public eChichenAction currentAction = eChichenAction.None;
    public bool IsForcedConduct;
    public eChichenRarity rarity;
    /// <summary>
    /// Each table has 12 slots indexed by the cast of eChichenAction, so action values must stay
    /// below 12.
    /// </summary>
    public ActionCall[] actionCalls = new ActionCall[12];
    public ActionCall[] actionEnd = new ActionCall[12];
    public DefinedActionCall[] actionInterrupt = new DefinedActionCall[12];
    private Animator _animator;
    public delegate void ReferencedActionCalls(ChichenController controller);
    public event ReferencedActionCalls Killed;    public event ReferencedActionCalls Tapped;    public UnityEngine.Events.UnityEvent OnInjected;    private eChichenAction[] normalActions = new eChichenAction[]
    {
        eChichenAction.Walk,
        eChichenAction.Eat,
        eChichenAction.Idle
    };
    public Animator mAnimator { get => _animator == null ? _animator = GetComponent<Animator>() : _animator; }

    /// <summary>
    /// Death is read from the animator's Dead parameter, not from HP.
    /// </summary>
    private bool isDead => mAnimator.GetBool("Dead");

    public void Start()
    {
        SelectRandomAction();
    }

    private void OnEnable()
    {
        // Re-picks an action on re-enable only once the Walk handler is registered.
        if (actionCalls[(int)eChichenAction.Walk] != null)
        {
            SelectRandomAction();
        }
    }

    public void InjectSpriterData(ChichenRawData iData, int spawnId)
    {
        this.data = iData;
        SpawnID = spawnId;
        spriter.InjectData(data);

        rarity = ChichenRawData.GetRarity(spawnId, WorldSelector.currentWorld, WorldSelector.currentSide);

        // HP depends on the rarity computed just above, so this order matters; e.g. uncommon gives
        // 80.
        stats.hp = GetOriginalHP();
        // Activating may run OnEnable, which picks a random action once Walk is registered.
        gameObject.SetActive(true);

        // Runs the Run interrupt with the current action before the animator is reset and a
        // new action is picked.
        if (actionInterrupt[(int)eChichenAction.Run] != null)
        {
            actionInterrupt[(int)eChichenAction.Run].Invoke(currentAction);
        }
        mAnimator.SetBool("Pop", false);
        CallReset(currentAction);
        SelectRandomAction();
        if (OnInjected != null)
        {
            OnInjected.Invoke();
        }
    }

    public void CallAction(eChichenAction action)
    {
        if (!IsForcedConduct)
        {
            NormalConduct(action);
            
        }
        else
        {
            ForcedConduct(action);
        }

       
    }



    private void NormalConduct(eChichenAction action)
    {
        if (action == eChichenAction.None)
        {
            action = normalActions[Random.Range(0, normalActions.Length)];
        }
        
        // The interrupt is skipped when the action repeats or nothing is running; e.g. Eat while
        // eating only calls Eat's start handler again.
        if(action != currentAction && currentAction != eChichenAction.None)
        {
            if(actionInterrupt[(int)currentAction] != null)
                actionInterrupt[(int)currentAction].Invoke(action);
        }

        if (actionCalls[(int)action] != null)
             actionCalls[(int)action]();
        
    }

    /// <summary>
    /// Forced conduct always interrupts the current action, even when it is the same or None, and
    /// never randomises, so None goes to the None slot.
    /// </summary>
    private void ForcedConduct(eChichenAction action)
    {
        if (actionInterrupt[(int)currentAction] != null)
            actionInterrupt[(int)currentAction].Invoke(action);

        if (actionCalls[(int)action] != null)
            actionCalls[(int)action]();
    }

    /// <summary>
    /// Handlers such as ChichenUniversalAction.Finish may chain into a follow-up action from here.
    /// </summary>
    public void ActionEnded(eChichenAction action)
    {
        if (actionEnd[(int)action] != null)
            actionEnd[(int)action]();
    }

    public void SelectRandomAction()
    {
        CallAction(eChichenAction.None);
    }

    public void UpdateChichenSpriter(int index)
    {
        spriter.UpdateData(index, currentAction);
    }

    public void Tap()
    {
        // Only a living chicken pops, but Tapped listeners are notified either way.
        if (!isDead)
        {
            CallAction(eChichenAction.Pop);
        }

        if (Tapped != null)
        {
            Tapped(this);
        }
    }

    public void CallReset(eChichenAction currentAction)
    {
        mAnimator.SetTrigger("Reset");
    } 


    public void ChichenKilled()
    {
        if (Killed != null)
        {
            Killed(this);
        }

        // Gold spawns only for positive drop values, after Killed listeners have run.
        if(DropValue  > 0)
        {
            DropsManager.instance.SpawnGold(transform.position, DropValue);
        }
    }


    public int GetOriginalHP()
    {
        // Unlisted rarities fall back to the common value of 70.
        switch (rarity)
        {
            case eChichenRarity.common:
                return 70;
            case eChichenRarity.uncommon:
                return 80;
            case eChichenRarity.rare:
                return 90;
            case eChichenRarity.epic:
                return 100;
            default:
                return 70;
        }
    }
}
