/*
 * On each enable, fires one of two UnityEvents depending on whether PlayerPrefs holds Key at all.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnKeyTrigger : MonoBehaviour {

	[SerializeField]
	UnityEvent trueKeyEvents;
	[SerializeField]
	UnityEvent falseKeyEvents;
	[SerializeField]
	string Key;

	public void OnEnable ()
    {
		// Only the key's presence counts, so a key stored as 0, as AndroidPermissionsState writes
		// for a denied permission, still takes the true branch.
		if (PlayerPrefs.HasKey (Key)) {
			if (trueKeyEvents != null)
				trueKeyEvents.Invoke ();
		} else {
			if (falseKeyEvents != null)
				falseKeyEvents.Invoke ();
		}
	}
}
