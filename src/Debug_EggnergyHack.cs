/*
 * Tap handler that sets eggnergy to its current limit.
 */
using UnityEngine;

public class Debug_EggnergyHack : MonoBehaviour {
    public void OnTap() {
        UserStats.eggnergy = UserStats.GetLimitEggnergy();
    }
}
