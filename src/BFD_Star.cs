/*
 * Moves a star node to a given position and shows this object, keeping a callback for later.
 * DisableBFD runs the callback first and then hides the object.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Framwork.Managers;
using Google2u;
using Framwork.Tweening;

public class BFD_Star : MonoBehaviour
{
    public GameObject StarNode;
    private Action endCallBack;

    public void EnableBFD(Vector3 position, Action bfdCallBack)
    {
        endCallBack = bfdCallBack;

        StarNode.transform.position = position;
        gameObject.SetActive(true);
    }
    public void DisableBFD()
    {
        if (endCallBack != null)
            endCallBack();

        gameObject.SetActive(false);
    }
}
