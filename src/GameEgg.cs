/*
 * Tapping adds an egg for the current world that opens five minutes later, refreshes the egg slots
 * and hides this object.
 */
using UnityEngine;
using System;

public class GameEgg : MonoBehaviour {
    public void OnTap() {
        EggsManager.instance.AddEgg(WorldManager.currentWorld, GetEggDate());
        EggsManager.instance.CheckEggs();
        gameObject.SetActive(false);
    }

    DateTime GetEggDate() {

        return UnbiasedTime.Instance.Now().AddMinutes(5);
    }
}
