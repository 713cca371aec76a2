/*
 * Shows the filled-eggnergy prompt with its egg button locked for 0.8 seconds. After that, a press
 * adds an egg in the current world and hides the prompt.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIEggnergyFilled : UIGroup
{
    [SerializeField]
    Button eggButton;

    public override void EnableGroup()
    {
        eggButton.interactable = false;
        gameObject.SetActive(true);


        // The coroutine runs on this object, so hiding it within 0.8 seconds stops it and leaves
        // the button non-interactable until EnableGroup runs again.
        StartCoroutine(DelayEnableButton());
    }

    IEnumerator DelayEnableButton()
    {
        yield return new WaitForSeconds(0.8f);
        eggButton.interactable = true;

    }

    public void CallButton()
    {
        EggsManager.instance.CallAddEgg(WorldManager.currentWorld);
        gameObject.SetActive(false);
    }

}
