/*
 * OnClick grays out and disables the button for one second, then restores white and re-enables it.
 * DelayedNum holds the running routine so a new click can restart the wait. OnDisable hands the
 * button back if the object is deactivated mid-wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DelayedButtonAfterPress : MonoBehaviour
{
    public Button button;

    private IEnumerator DelayedNum;

    public void OnClick()
    {
        // Stopping the earlier routine first keeps two timers from re-enabling the button at
        // different moments.
        if(DelayedNum != null)
        {
            StopCoroutine(DelayedNum);
        }

        DelayedNum = DelayedRoutine();
        StartCoroutine(DelayedNum);
    }

    IEnumerator DelayedRoutine()
    {
        button.enabled = false;
        button.image.color = Color.gray;

        yield return new WaitForSeconds(1.0f);
        button.image.color = Color.white;
        button.enabled = true;
        yield return null;
        DelayedNum = null;
    }

    void OnDisable()
    {
        // Deactivation stops the routine, so a button still locked is given back here.
        if(DelayedNum != null)
        {
            button.image.color = Color.white;
            button.enabled = true;
            DelayedNum = null;
        }
    }
}
