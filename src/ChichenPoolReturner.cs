/*
 * While enabled, this listens for the pool's return-all call; on that call it hides the chichen,
 * clears its action and hands its controller back to ChichenPool.
 */
using UnityEngine;

public class ChichenPoolReturner : ChichenAction {

    void OnEnable() {
        ChichenPool.ReturnChichenCall += ForceChichenReturn;
    }

    void OnDisable() {
        ChichenPool.ReturnChichenCall -= ForceChichenReturn;
    }

    void ForceChichenReturn() {
        gameObject.SetActive(false);
        Controller.currentAction = eChichenAction.None;
        ChichenPool.ReturnChichen(Controller);
    }

}
