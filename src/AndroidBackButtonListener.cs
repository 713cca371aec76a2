using UnityEngine;

/// <summary>
/// Sends the Android back key (Escape) to AndroidBackButtonState. One in the scene.
/// </summary>
public class AndroidBackButtonListener : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            AndroidBackButtonState.BackButtonPressed();
    }
}
