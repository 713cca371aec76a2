/*
 * Central point for Android permission state: CheckForPermission asks PermissionsManager, records
 * 1 or 0 in PlayerPrefs under the permission's enum name and raises the granted or denied event,
 * while AskForPermission starts a request whose completion AndroidPermissionsActions handles by
 * calling CheckForPermission.
 */
using UnityEngine;


public static class AndroidPermissionsState {

	public delegate void AndroidPermissionEvent(AN_Permission permission);
	public static AndroidPermissionEvent AndroidPermissionGrantedEvent;
	public static AndroidPermissionEvent AndroidPermissionNotGrantedEvent; 
	
	public static void CheckForPermission(AN_Permission permission) {

		bool isPermissionGranted = PermissionsManager.IsPermissionGranted(permission);
		
		// The PlayerPrefs write comes before the event, so listeners that read the key see the new
		// value.
		if(isPermissionGranted ) {
			PlayerPrefs.SetInt(permission.ToString() , 1);
			
			if (AndroidPermissionGrantedEvent != null) {
				AndroidPermissionGrantedEvent(permission);	
			}	
		} else {
			PlayerPrefs.SetInt(permission.ToString() , 0);
		
			if (AndroidPermissionNotGrantedEvent != null) {
				AndroidPermissionNotGrantedEvent(permission);	
			}
			
			
		}
	}

	public static void AskForPermission(AN_Permission permission) {

		PermissionsManager.Instance.RequestPermissions(new AN_Permission[] {
			permission
		});
	}
}
