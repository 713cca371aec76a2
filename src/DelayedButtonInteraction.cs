/*
 * Each time it is enabled, the button stays non-interactable for half a second. StopAllCoroutines
 * drops any pending enable from before.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DelayedButtonInteraction : MonoBehaviour {
    public Button button;

    void OnEnable() {
        StopAllCoroutines();
        button.interactable = false;
        StartCoroutine(enableInteraction());
    }

    IEnumerator enableInteraction() {
        yield return new WaitForSeconds(0.5f);
        button.interactable = true;
    }
}
