/*
 * Empty UIGroup subclass that relies wholly on the base show, hide and ReDraw.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class UIUpgradeGroup : UIGroup
{

    
    
}
