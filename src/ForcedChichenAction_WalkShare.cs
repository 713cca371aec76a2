using UnityEngine;

/// <summary>
/// Sends the creature to its place in the party photo line (the share target of its spawn ID),
/// or idles it in place when already there. PartyShare forces every creature into this action.
/// </summary>
public class ForcedChichenAction_WalkShare : ChichenAction {
    void Awake() {
        Controller.actionCalls[(int)eChichenAction.WalkShare] += Call;
        // Releasing the formation picks a new action, which interrupts this one: the forced path
        // must stop there. The interrupt does not pick an action itself, the caller does.
        Controller.actionInterrupt[(int)eChichenAction.WalkShare] += Interrupt;
    }

    public override void Call () {
        Controller.mAnimator.SetBool("Pop", false);
        Controller.currentAction = eChichenAction.WalkShare;

        Controller.CallReset(eChichenAction.WalkShare);
        Transform target = Garden.instance.GetShareTarget(Controller.SpawnID);
        if (Vector2.Distance(target.position, transform.position) > 0.1f) {
            Controller.mAnimator.SetTrigger("Walk");
            if (Controller.currentAction == eChichenAction.WalkShare) {
                Controller.agent.StopPath();
                Controller.agent.DestinationReached -= EndPath;
                Controller.agent.DestinationError -= EndPath;
                Controller.agent.DestinationReached += EndPath;
                Controller.agent.DestinationError += EndPath;
                Controller.agent.ForcePath(target);
            }
        } else {
            Controller.mAnimator.SetTrigger("Idle");
        }
    }

    /// <summary>
    /// Stands still in the line until the formation is released.
    /// </summary>
    public override void Finish() {
        Controller.agent.StopPath();
        Controller.CallReset(eChichenAction.WalkShare);
        Controller.mAnimator.SetTrigger("Idle");
    }

    public override void Interrupt(eChichenAction NewAction) {
        Controller.agent.DestinationReached -= EndPath;
        Controller.agent.DestinationError -= EndPath;
        Controller.agent.StopPath();
    }

    void EndPath(ChichenAgent caller) {
        Controller.agent.DestinationReached -= EndPath;
        Controller.agent.DestinationError -= EndPath;
        if (Controller.currentAction == eChichenAction.WalkShare) {
            Finish();
        }
    }
}
