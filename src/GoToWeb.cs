/*
 * Stores a URL set through SetWebLink and opens it with Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToWeb : MonoBehaviour {

    public string webpage;

    public void OpenWebPage()
    {
        Application.OpenURL(webpage);
    }

    public void SetWebLink(string value)
    {
        webpage = value;
    }

	
}
