/*
 * Keeps a persisted social-share switch cached in memory and forwards media shares to
 * UM_ShareUtility.
 */
using UnityEngine;

public static class SocialShareState
{
	public const string SOCIAL_SHARE_ENABLED_KEY = "SOCIAL_SHARE_ENABLED";
	private static bool? _socialShareEnabled;

	public static bool socialShareEnabled {
		get {
			// On the first read, a missing key is written as 0, so the switch defaults to false;
			// later reads use the cached value.
			if (_socialShareEnabled == null) {
				if (!PlayerPrefs.HasKey(SOCIAL_SHARE_ENABLED_KEY))
					PlayerPrefs.SetInt(SOCIAL_SHARE_ENABLED_KEY, _socialShareEnabled == true ? 1 : 0);
			
				_socialShareEnabled = PlayerPrefs.GetInt(SOCIAL_SHARE_ENABLED_KEY) == 1;
			}
		
			return (bool) _socialShareEnabled;
		}
	
		// The setter updates the cache and PlayerPrefs together.
		set {
			_socialShareEnabled = value;
			PlayerPrefs.SetInt(SOCIAL_SHARE_ENABLED_KEY, _socialShareEnabled == true ? 1 : 0);
		}
	}

	public static void ShareMedia(string caption , string message , Texture2D texture)
	{
		UM_ShareUtility.ShareMedia (caption, message, texture);
	}
}
