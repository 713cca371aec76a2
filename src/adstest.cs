/*
 * Initializes Unity Ads in Start, logs ad readiness every frame, and shows the default ad when
 * Space is pressed while one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class adstest : MonoBehaviour
{
    void Start()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
    }

    void Update()
    {
        Debug.Log(Advertisement.IsReady());
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }
}
