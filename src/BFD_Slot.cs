/*
 * Shows or hides a slot object and keeps a callback for when it closes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Framwork.Managers;
using Google2u;
using Framwork.Tweening;

public class BFD_Slot : MonoBehaviour
{
    private Action endCallBack;

    public void EnableBFD(Action callback)
    {
        gameObject.SetActive(true);
        endCallBack = callback;
    }
    public void DisableBFD()
    {
        // Here the object is hidden before the callback runs, unlike the other BFD popups.
        gameObject.SetActive(false);
        if (endCallBack != null)
            endCallBack();
    }
}
