/*
 * Configurable action that registers itself in the controller's tables under actionToShow and
 * plays by firing an animator trigger.
 */
using UnityEngine;


public class ChichenUniversalAction : ChichenAction
{
    #region Public Variables
    [SerializeField]
    public eChichenAction actionToShow;

    [SerializeField]
    public eChichenAction actionAtFinish;

    public string triggerString;

    #endregion

    #region Private Variables

    private System.Collections.IEnumerator WaitNum;

    #endregion

    #region ChichenAction    
    /// <summary>
    /// Registered in Awake so the handlers exist before the controller's Start picks its first
    /// action.
    /// </summary>
    private void Awake()
    {
        Controller.actionCalls[(int)actionToShow] += Call;
        Controller.actionInterrupt[(int)actionToShow] += Interrupt;
        Controller.actionEnd[(int)actionToShow] += Finish;
    }


    public override void Call()
    {
        Controller.currentAction = actionToShow;
        Controller.CallReset(actionToShow);
        Controller.mAnimator.SetTrigger(triggerString);


    }
    public override void Finish()
    {
        // A follow-up goes through CallAction, which interrupts this action first; None ends
        // without chaining.
        if(actionAtFinish != eChichenAction.None)
        {
            Controller.CallAction(actionAtFinish);
        }
    }

    public override void Interrupt(eChichenAction NewAction)
    {
        if (WaitNum != null)
        {
            StopCoroutine(WaitNum);
        }
    }
    #endregion  

}
