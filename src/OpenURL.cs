/*
 * Passes a URL string from a UI event to Application.OpenURL.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour 
{
	public void OpenUrl(string URL)
	{	Application.OpenURL (URL);
		Debug.Log ("WTF");
	}
}
