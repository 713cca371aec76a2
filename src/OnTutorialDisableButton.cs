/*
 * Keeps a button non-interactable while TutorialManager.onTutorial is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTutorialDisableButton : MonoBehaviour {

	[SerializeField]
	Button button;
    
    /// <summary>
    /// Set on enable so the button is correct before FixedUpdate starts following the flag.
    /// </summary>
    void OnEnable()
    {
		button.interactable = !TutorialManager.onTutorial;
	}

    void FixedUpdate()
    {
        button.interactable = !TutorialManager.onTutorial;
    }
}
