/*
 * Whenever this object is enabled, shows SideA if the selected world side is A and SideB
 * otherwise, hiding the other.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
    public GameObject SideA;
    public GameObject SideB;

    public void OnEnable() {
        if(WorldSelector.currentSide == eWorldSide.A) {
            SideA.SetActive(true);
            SideB.SetActive(false);
            return;
        }
        SideA.SetActive(false);
        SideB.SetActive(true);
    }
}
