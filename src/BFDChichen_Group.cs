/*
 * Shows the new-chichen window. EnableBFDGroup activates the window and fills its labels and
 * image. OnEnable hides the exit arrow and share button and restarts the intro clip. BFDSPawnArrow
 * reveals those controls when the animator enters its state. BFDCaller calls DisableGroup on state
 * exit, which hides the window and runs the ended callback and then the invoke callback.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// The window that shows up when you unlock a new chichen!, sets up the info and animates it in using animator
/// </summary>
public class BFDChichen_Group : MonoBehaviour
{

    [SerializeField]
    private Image ChichenImage = null;
    [SerializeField]
    private Image worldCorner = null;
    [SerializeField]
    private TextMeshProUGUI nameLabel = null;
    [SerializeField]
    private TextMeshProUGUI weightLabel = null;
    [SerializeField]
    private TextMeshProUGUI descriptionLabel = null;
    [SerializeField]
    private TextMeshProUGUI secondDescriptionLabel = null;
    [SerializeField]
    private TextMeshProUGUI thirdDescriptionLabel = null;

    public GameObject exitArrow;

    public GameObject shareButton;

    public Image worldBadge;

    public Action BFDEndedCall;
    public Action InvokeChichenCall;

    public Animator BFDAnimator;

    public GameObject[] stars;

    /// <summary>
    /// Activation runs this before EnableBFDGroup fills in the fields, so each showing starts the
    /// clip from the beginning with the controls hidden.
    /// </summary>
    private void OnEnable()
    {
        exitArrow.gameObject.SetActive(false);
        shareButton.gameObject.SetActive(false);
        BFDAnimator.Play("BFD_ChichenClip", 0);
        BFDAnimator.ResetTrigger("End");
    }

    public void EnableBFDGroup(eWorlds world, ChichenRawData data, string name, Action invokeChichenCallback, string weigth, string description, string secondDescription, string thirdDescription)
    {
        transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
        worldCorner.sprite = WorldManager.GetWorldCorner(world);
        nameLabel.text = name.ToString();
        ChichenImage.sprite = data.GetRandomSprite();
        InvokeChichenCall = invokeChichenCallback;
        weightLabel.text = weigth;
        descriptionLabel.text = description;
        secondDescriptionLabel.text = secondDescription;
        thirdDescriptionLabel.text = thirdDescription;

        // The counter persists across sessions and reads 0 when the key is missing, so the first
        // unlock names its analytics event Chichen_1.
        PlayerPrefs.SetInt("ChichensUnlocked", PlayerPrefs.GetInt("ChichensUnlocked") + 1);

        // Only the first of the three stars is shown.
        stars[0].SetActive(true);
        stars[1].SetActive(false);
        stars[2].SetActive(false);

        string eventName = "Chichen_" + PlayerPrefs.GetInt("ChichensUnlocked");
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("name", name);
        // The parameter named coins carries the world value.
        eventParameters.Add("coins", world);
        eventParameters.Add("id", data.UniqueId);
        Analytics.CustomEvent(eventName, eventParameters);

		SoundManager.instance.PlaySoundMusicFade(eSoundClips.Chichens_SFXv3_New_Chichen);
	}

    public void DisableGroup()
    {
        // Hiding the parent also hides this group, so OnEnable resets it on the next showing.
        transform.parent.gameObject.SetActive(false);
        BFDEndedCall?.Invoke();
        InvokeChichenCall?.Invoke();
    }
}
