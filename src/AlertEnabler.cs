/*
 * Shows an alert image on request unless a tutorial is running, and hides it again when tapped.
 */
using UnityEngine;

public class AlertEnabler : MonoBehaviour
{

    public GameObject AlertImage;

    public void OnTap()
    {
        AlertImage.gameObject.SetActive(false);
    }

    public void TriggerAlert()
    {
        if (!TutorialManager.onTutorial)
        {
            AlertImage.gameObject.SetActive(true);
        }
    }

}
