/*
 * Empty UIGroup subclass that relies wholly on the base show, hide and ReDraw.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class UIStaminaPot : UIGroup
{
}
