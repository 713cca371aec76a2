/*
 * Forced action that sends a chichen back to the home target for its SpawnID. If it is more than
 * 0.1 units away, it walks there with ForcePath and goes idle on arrival or error. If it is
 * already close, it goes idle in place. An interrupt detaches the handlers, stops the path and
 * picks a random action.
 */
using UnityEngine;

public class ForcedChichenAction_WalkHome : ChichenAction {
    void Awake() {
        Controller.actionCalls[(int)eChichenAction.WalkHome] += Call;
    }

    public override void Call () {
        Controller.mAnimator.SetBool("Pop", false);
        Controller.currentAction = eChichenAction.WalkHome;

        Controller.CallReset(eChichenAction.WalkHome);
        if (Vector2.Distance(Garden.instance.GetHomeTarget(Controller.SpawnID).position, transform.position) > 0.1f) {
            Controller.mAnimator.SetTrigger("Walk");
            // This is checked again after CallReset, so the path only starts if WalkHome is still
            // the current action.
            if (Controller.currentAction == eChichenAction.WalkHome) {
                // Stops any running path before forcing the new one home.
                Controller.agent.StopPath();
                Controller.agent.DestinationReached += EndPath;
                Controller.agent.DestinationError += EndPath;
                Controller.agent.ForcePath(Garden.instance.GetHomeTarget(Controller.SpawnID));
            }
        } else {
            Controller.mAnimator.SetTrigger("Idle");
        }
    }

    public override void Finish() {
        // Reaching home resets the action and idles; it does not pick a new action.
        Controller.CallReset(eChichenAction.WalkHome);
        Controller.mAnimator.SetTrigger("Idle");
    }

    public override void Interrupt(eChichenAction NewAction) {
        Controller.agent.DestinationReached -= EndPath;
        Controller.agent.DestinationError -= EndPath;
        Controller.agent.StopPath();
        Controller.SelectRandomAction();
    }

    /// <summary>
    /// Each handler detaches itself; Finish runs only while WalkHome is still current.
    /// </summary>
    void EndPath(ChichenAgent caller) {
        Controller.agent.DestinationReached -= EndPath;
        Controller.agent.DestinationError -= EndPath;
        if (Controller.currentAction == eChichenAction.WalkHome) {
            Finish();
        }
    }
}
