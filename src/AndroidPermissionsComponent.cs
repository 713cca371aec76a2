/*
 * Runs a UnityEvent set in the scene when one chosen permission is reported granted or, with
 * runOnPermission off, when it is reported denied.
 */
using UnityEngine;
using UnityEngine.Events;


public class AndroidPermissionsComponent : MonoBehaviour {

	public bool runOnPermission;
	public AN_Permission elementPermission;
	public UnityEvent runEvent;

	/// <summary>
	/// Keep runOnPermission fixed after Awake, because OnDestroy uses its current value to pick
	/// which event to leave.
	/// </summary>
	void Awake () 
	{
		if (runOnPermission) {
			AndroidPermissionsState.AndroidPermissionGrantedEvent += HandlePermission;
		}else{
			AndroidPermissionsState.AndroidPermissionNotGrantedEvent += HandlePermission;			
		}
	}

	void OnDestroy () 
	{
		if (runOnPermission) {
			AndroidPermissionsState.AndroidPermissionGrantedEvent -= HandlePermission;
		}else{
			AndroidPermissionsState.AndroidPermissionNotGrantedEvent -= HandlePermission;
		}
	}

	public void HandlePermission(AN_Permission permission) {
		if (permission == elementPermission) {
			if (runEvent != null) {
				runEvent.Invoke();	
			}
		}
	}
}
