/*
 * Walk action for a chichen. Awake adds Call to the controller's action table for Walk. Call sets
 * the walk state, fires the walk animation and sends the agent along a path. When the path ends or
 * fails, EndPath detaches itself and, if the chichen is still walking, Finish picks a random next
 * action.
 */
using UnityEngine;

public class ChichenActionWalk : ChichenAction {
    void Awake() {
        Controller.actionCalls[(int)eChichenAction.Walk] += Call;
    }

    public override void Call() {
        Controller.currentAction = eChichenAction.Walk;

        Controller.CallReset(eChichenAction.Walk);
        Controller.mAnimator.SetTrigger("Walk");
        // This is checked again after CallReset and the trigger, so the agent is only set up if
        // the action is still Walk.
        if (Controller.currentAction == eChichenAction.Walk) {
            // An interrupted walk left its handlers attached: they are added once only.
            Controller.agent.DestinationReached -= EndPath;
            Controller.agent.DestinationError -= EndPath;
            Controller.agent.DestinationReached += EndPath;
            Controller.agent.DestinationError += EndPath;
            Controller.agent.speed = 0.04f;

            // With no current node but a target node set, the agent heads to that node; otherwise
            // it starts a fresh path.
            if (Controller.agent.currentNode == null && Controller.targetNode != null) {
                Controller.agent.StartNewNode(Controller.targetNode, 1.5f, 1f);
            } else {
                Controller.agent.StartNewPath();
            }
        }
    }

    public override void Finish() {
        Controller.SelectRandomAction();
    }

    public override void Interrupt(eChichenAction NewAction) {
        Controller.agent.StopPath();
    }

    /// <summary>
    /// Each handler detaches itself, so a later walk starts clean. A finished path only moves to a
    /// new action if Walk is still the current action.
    /// </summary>
    void EndPath(ChichenAgent caller) {
        Controller.agent.DestinationReached -= EndPath;
        Controller.agent.DestinationError -= EndPath;
        if (Controller.currentAction == eChichenAction.Walk) {
            Finish();
        }
    }
}
