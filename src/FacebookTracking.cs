/*
 * Initializes the Facebook SDK when the object starts, and once the init callback fires it
 * activates the app for analytics; the hide callback only logs.
 */
using UnityEngine;
using Facebook.Unity;
public class FacebookTracking : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Initializing FB");
        FB.Init(OnInit, OnHide);
    }

    void OnInit()
    {
        Debug.Log("FB INITIALIZED AND analitics will be activated");
        FB.ActivateApp();
    }
    void OnHide(bool isGameShown)
    {
        Debug.Log("NO idea WTF with this");
    }
}
