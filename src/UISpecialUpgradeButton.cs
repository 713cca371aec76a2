/*
 * MonoBehaviour with no members, so adding it to an object changes nothing on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpecialUpgradeButton : MonoBehaviour
{
   

}
