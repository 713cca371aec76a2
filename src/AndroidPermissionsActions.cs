/*
 * Re-reads the state of every permission in a completed request result and hands each one to
 * AndroidPermissionsState, which stores it and raises the granted or denied event.
 */
using UnityEngine;

public class AndroidPermissionsActions : MonoBehaviour {

	public static AndroidPermissionsActions instance;

	/// <summary>
	/// Only the first instance becomes the static one, but every instance subscribes to the
	/// completion event.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}

		PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;
		

	}

	void HandleActionPermissionsRequestCompleted (AN_GrantPermissionsResult res){

		Debug.Log ("HandleActionPermissionsRequestCompleted");

		foreach(var p in res.RequestedPermissionsState){
			Debug.Log ( p.Key.ToString() + " / " + p.Value.ToString() );
			CheckForPermission(p.Key);

		}	
	}
	
	public void CheckForPermission(AN_Permission permission) {
		AndroidPermissionsState.CheckForPermission (permission);
	}
}
