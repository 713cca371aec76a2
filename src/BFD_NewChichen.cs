/*
 * Places a star node at a given position, shows a chosen sprite and keeps a callback. DisableBFD
 * runs that callback while the object is still active, then hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Framwork.Managers;
using Google2u;

public class BFD_NewChichen : MonoBehaviour
{
    public GameObject StarNode;
    public Image ChichenImage;
    private Action endCallBack;

    public void EnableBFD(Vector3 position, Sprite spriteToDraw,Action bfdCallBack)
    {
        endCallBack = bfdCallBack;

        StarNode.transform.position = position;
        gameObject.SetActive(true);
        ChichenImage.sprite = spriteToDraw;
    }
    public void DisableBFD()
    {
        // The callback is invoked before deactivation, so it runs while this object is still
        // active.
        if (endCallBack != null)
            endCallBack();
        gameObject.SetActive(false);
    }
}
