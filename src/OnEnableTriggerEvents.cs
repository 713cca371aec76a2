/*
 * Invokes a UnityEvent set in the scene each time this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableTriggerEvents : MonoBehaviour {

	[SerializeField]
	UnityEvent enabledEvent;

	void OnEnable () {
		if (enabledEvent != null) {
			enabledEvent.Invoke();
		}
	}
	
}
