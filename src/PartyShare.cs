/*
 * Runs a group-photo mode. EnableShare forces every spawned chichen into the WalkShare action and
 * turns on a dedicated camera. TriggerShare hides the buttons, shows a random message over a
 * background and freezes the animators. It then asks ScreenTaker to capture partyShareArea through
 * that camera. ShotTaken shares the image with the message plus a hash text and restores the UI
 * and animators. DisableShare frees the chichens to random actions and turns the camera off.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PartyShare : MonoBehaviour {

    public bool OnParty;
    public Camera PartyShareCamera;
    public RectTransform partyShareArea;
    public TextMeshProUGUI shareMessage;

    public GameObject exitButton;
    public GameObject screenButton;

    public GameObject ShareBG;


    public void CallShareFormation()
    {
        foreach (KeyValuePair<int, ChichenController> chicken in Garden.instance.spawnedChichens)
        {
            chicken.Value.IsForcedConduct = true;
            chicken.Value.CallAction(eChichenAction.WalkShare);
        }
    }

    public void EnableShare()
    {
        // The guard stops a second enable from issuing the formation again.
        if (!OnParty)
        {
            OnParty = true;

            CallShareFormation();

            PartyShareCamera.gameObject.SetActive(true);
        }
    }

    public void DisableShare()
    {
        // There is no OnParty check here, so the chichens are released even when the mode isn't
        // on.
        ReleaseChichenFormation();

        PartyShareCamera.gameObject.SetActive(false);

        OnParty = false;
    }

    public void TriggerShare()
    {
        exitButton.SetActive(false);
        screenButton.SetActive(false);

        shareMessage.gameObject.SetActive(true);

        ShareBG.SetActive(true);

        shareMessage.text = LanguageWizard.GetRandomMessage();

        foreach (KeyValuePair<int, ChichenController> chicken in Garden.instance.spawnedChichens)
        {
            // With animators off, the poses hold still while the capture runs.
            chicken.Value.mAnimator.enabled = false;
            // Resetting the child scale undoes any flip, so every chichen faces the same way in
            // the photo.
            chicken.Value.transform.GetChild(0).localScale = Vector3.one; //Reset Flip
        }

        ScreenTaker.instance.CaptureRect(partyShareArea, ShotTaken, TextureFormat.RGB24, PartyShareCamera);
    }

    void ShotTaken(Texture2D screenshot)
    {
        // The message is read before its label is hidden below.
        SocialShareActions.instance.TryShareMedia("Chichens", shareMessage.text + LanguageWizard.GetShareHash(), screenshot);

        exitButton.SetActive(true);
        screenButton.SetActive(true);

        ShareBG.SetActive(false);

        shareMessage.gameObject.SetActive(false);

        foreach (KeyValuePair<int, ChichenController> chicken in Garden.instance.spawnedChichens)
        {
            chicken.Value.mAnimator.enabled = true;
        }
    }

    void ReleaseChichenFormation()
    {
        foreach (KeyValuePair<int, ChichenController> chicken in Garden.instance.spawnedChichens)
        {
            chicken.Value.IsForcedConduct = false;
            chicken.Value.SelectRandomAction();
        }
    }

}
