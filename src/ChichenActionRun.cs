/*
 * Runs a chichen's Run action. When called on a living chichen with hp above 10, it slows the
 * agent and walks it to random garden targets, picking a new one each time a leg ends while Run is
 * current. An 8-second coroutine spawns eggnergy at the chichen's position whenever egg slots are
 * not all filled; each spawn carries a callback that grants one eggnergy. After 8 seconds, Finish
 * runs if Run is still current, and an interrupt stops the coroutine. With hp of 10 or less the
 * chichen sleeps instead.
 */
using System.Collections;
using UnityEngine;

public class ChichenActionRun : ChichenAction 
{
    /// <summary>
    /// Handle of the timed coroutine, kept so a restart or an interrupt can stop it; null when none
    /// is running.
    /// </summary>
    IEnumerator StopNum;
    /// <summary>
    /// Created once in Awake so every spawn gets the same callback instance.
    /// </summary>
    System.Action AddEggnergyCall;



    void Awake()
    {
        // Arrival and path error are handled alike: both go to EndPath, which starts another leg.
        Controller.agent.DestinationReached += EndPath;
		Controller.agent.DestinationError += EndPath;
		Controller.actionCalls [(int)eChichenAction.Run] += Call;
        Controller.actionInterrupt[(int)eChichenAction.Run] += Interrupt;

        AddEggnergyCall = CallEggnergy;
    }

    public void CallEggnergy()
    {
        UserStats.GiveEggnergy(1);
    }

    public override void Call()
    {
        if (!Controller.stats.isDead)
        {
            // Strictly above 10 flees; hp of exactly 10 falls through to Sleep with Pop cleared.
            if (Controller.stats.hp > 10)
            {
                Controller.agent.speed = 0.25f;
                Controller.currentAction = eChichenAction.Run;
                Flee();
            }
            else
            {
                Controller.mAnimator.SetBool("Pop", false);
                Controller.CallAction(eChichenAction.Sleep);
            }
        }
    }

    /// <summary>
    /// Stops walking, resets Run state through the controller, then picks the next action at
    /// random.
    /// </summary>
    public override void Finish()
    {
        Controller.agent.StopPath();
        Controller.mAnimator.SetBool("Pop", false);
        
        Controller.CallReset(eChichenAction.Run);
        Controller.SelectRandomAction();

        // Cleared so a later interrupt does not try to stop a handle that has already ended.
        StopNum = null;
    }

    public override void Interrupt(eChichenAction NewAction)
    {
        DisableFleeStop();
    }

    void Flee()
    {
        DisableFlee();

        InitFleeStop();

        Controller.agent.StartNewNode(Garden.instance.GetRandomTarget(), 0.5f, 1.0f);
    }

    void EndPath(ChichenAgent caller)
    {
        // Agent events fire whatever the current action is, so a new leg starts only while
        // running.
        if (Controller.currentAction == eChichenAction.Run)
        {
            Controller.agent.StartNewNode(Garden.instance.GetRandomTarget(), 0.5f, 1.0f);
        }
    }

    void DisableFleeStop()
    {
        if (StopNum != null)
        {
            StopCoroutine(StopNum);
        }
    }

    void InitFleeStop()
    {
        if (StopNum != null)
        {
            StopCoroutine(StopNum);
        }

        // The handle is stored before starting so DisableFleeStop and the next InitFleeStop can
        // reach this run.
        StopNum = DisableFlee();
        StartCoroutine(StopNum);
    }

    IEnumerator DisableFlee()
    {
        // Waits are 0.6 s after a spawn and 1 s while slots are full, so with slots free the
        // spawns fall at about 0, 0.6, …, 7.8 s, which is 14 of them.
        float EndTime = Time.time + 8f;

        while (Time.time < EndTime)
        {
            if(!EggsManager.instance.areSlotsFilled)
            {
                UserStats.SpawnEggnergy(transform.position, AddEggnergyCall, Controller.rarity);
                yield return new WaitForSeconds(0.6f);
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
            }
        }

        // The guard keeps an action chosen meanwhile from being reset by this timer.
        if (Controller.currentAction == eChichenAction.Run)
        {
            Finish();
        }

        StopNum = null;
    }
}
