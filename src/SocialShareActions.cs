/*
 * Shares a screenshot of a set area and asks for the Android permission first when it is missing.
 * NormalShare and ShareBFD show the share-only objects and capture bfdShareArea, after which
 * BFDScreenCallBack restores those objects and calls TryShareMedia, which stores the caption,
 * message and texture for later use. The share runs at once when the permission is held and
 * otherwise runs on the granted event, while a denial shows a toast.
 */
using UnityEngine;


public class SocialShareActions : MonoBehaviour 
{
	public static SocialShareActions instance;
	public RectTransform bfdShareArea;
	bool askingPermission = false;
	public GameObject[] ShareObjects;
	public GameObject[] DisableShareObjects;
	string captionHolder;
	string messageHolder;
	Texture2D textureHolder;
	/// <summary>
	/// While true, each completed share adds 30 coins; NormalShare clears it and ShareBFD sets it.
	/// </summary>
	bool rewarded = true;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}

		// Stays subscribed for the object's lifetime, so any granted permission reported through
		// AndroidPermissionsState runs a share with the stored values.
		AndroidPermissionsState.AndroidPermissionGrantedEvent += ShareMedia;

	}

	void OnDestroy()
	{
		AndroidPermissionsState.AndroidPermissionGrantedEvent -= ShareMedia;
		AndroidPermissionsState.AndroidPermissionNotGrantedEvent -= EnablePermissionPopUp;
	}

	public void TryShareMedia(string caption , string message , Texture2D texture)
	{
		captionHolder = caption;
		messageHolder = message;
		textureHolder = texture;
		// Removed first, so repeated shares keep one subscription and a denial gives one toast.
		AndroidPermissionsState.AndroidPermissionNotGrantedEvent -= EnablePermissionPopUp;
		AndroidPermissionsState.AndroidPermissionNotGrantedEvent += EnablePermissionPopUp;
		bool isPermissionGranted = PermissionsManager.IsPermissionGranted(SocialSharePlatform.SocialPermission);
		// When a request is started, the outcome arrives later through the permission events, not
		// here.
		if(!isPermissionGranted) {
			AndroidPermissionsState.AskForPermission(SocialSharePlatform.SocialPermission);
		}else{
			ShareMedia();
		}
	}

	/// <summary>
	/// Adapter that lets the parameterless share subscribe to the permission event; the argument is
	/// ignored.
	/// </summary>
	public void ShareMedia(AN_Permission permision)
	{
		ShareMedia();
	}

	public void ShareMedia()
	{
		SocialShareState.ShareMedia(captionHolder , messageHolder , textureHolder);
		if (rewarded)
			Inventory.AddCoins(30);
	}

	public void EnablePermissionPopUp(AN_Permission permision)
	{
		// Removes itself so that one denial gives one toast until the next TryShareMedia call.
		AndroidPermissionsState.AndroidPermissionNotGrantedEvent -= EnablePermissionPopUp;
		// permission_storage2 is shown when ShouldShowRequestPermission returns false, and
		// permission_storage1 is shown otherwise.
		if (!PermissionsManager.ShouldShowRequestPermission (SocialSharePlatform.SocialPermission)) {
			AndroidToast.ShowToastNotification(LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.permission_storage2));
		}else{
			AndroidToast.ShowToastNotification(LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.permission_storage1));
		}
	}

	public void BFDScreenCallBack(Texture2D screen)
	{
		TryShareMedia ("Chichens", LanguageWizard.GetGameText (Google2u.GameTexts.rowIds.share_message) + LanguageWizard.GetShareHash (), screen);	
		// After the capture, the share-only objects are hidden again and DisableShareObjects are
		// shown.
		for (int i = 0; i < DisableShareObjects.Length; i++) {
			DisableShareObjects [i].SetActive (true);
		}
		
		for (int i = 0; i < ShareObjects.Length; i++) {
			ShareObjects [i].SetActive (false);
		}
	}

	public void NormalShare(){
		rewarded = false;
		for (int i = 0; i < DisableShareObjects.Length; i++) {
			DisableShareObjects [i].SetActive (false);
		}
		
		for (int i = 0; i < ShareObjects.Length; i++) {
			ShareObjects [i].SetActive (true);
		}
		// The reward flag is set before the capture, so the share that follows uses the setting
		// chosen here.
		ScreenTaker.instance.CaptureRect(bfdShareArea,BFDScreenCallBack, TextureFormat.RGB24);
	}

	public void ShareBFD()
	{
		rewarded = true;
		for (int i = 0; i < DisableShareObjects.Length; i++) {
			DisableShareObjects [i].SetActive (false);
		}
		
		for (int i = 0; i < ShareObjects.Length; i++) {
			ShareObjects [i].SetActive (true);
		}
		ScreenTaker.instance.CaptureRect(bfdShareArea,BFDScreenCallBack, TextureFormat.RGB24);
	}
}
