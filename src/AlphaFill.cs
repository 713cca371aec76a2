/*
 * Flashes an Image to full opacity and then fades it out. CallAnim stops any fade still running,
 * so a new call restarts from opaque instead of two coroutines changing alpha together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlphaFill : MonoBehaviour
{

    public Image theIMage;

    IEnumerator loopRoutine;

    public void CallAnim()
    {
        if (loopRoutine!=null)
        {
            StopCoroutine(loopRoutine);
        }
        loopRoutine = FlashNum();
        StartCoroutine(loopRoutine);


    }

    IEnumerator FlashNum()
    {
        
        theIMage.color = new Color(theIMage.color.r, theIMage.color.g, theIMage.color.b, 1);

        yield return new WaitForSeconds(0.1f);
        // Alpha falls 0.03 per fixed step from 1: after 34 steps it reaches about -0.02, which
        // ends the loop with the image transparent.
        while (theIMage.color.a >= 0)
        {
            yield return new WaitForFixedUpdate();
            theIMage.color = new Color(theIMage.color.r, theIMage.color.g, theIMage.color.b, theIMage.color.a-0.03f);
        }

        loopRoutine = null;

    }
}
