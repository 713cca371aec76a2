/*
 * Menu panel that shows and hides CampObject along with itself, after the base class toggles the
 * group.
 */
using UnityEngine;
using TMPro;


public class UiMenuGroup : UIGroup
{

    int tutorialindex;

    [SerializeField]
    GameObject CampObject;

    public GameObject[] FirstTutorialWindows;
    
    bool onTutorial;




    public override void EnableGroup()
    {
        base.EnableGroup();
        CampObject.SetActive(true);


    }

    public override void DisableGroup()
    {
        base.DisableGroup();
        CampObject.SetActive(false);

    }

  

}
