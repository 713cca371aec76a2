/*
 * Toggles a side menu of hidden buttons, and every physics step decides whether the side-B menu
 * shows. Whether the menu is open is read from the first hidden button, so HiddenMenuButtons needs
 * at least one element.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuToggler : MonoBehaviour
{
    [SerializeField]
    private GameObject MenuIconGroup;

    [SerializeField]
    private Image MenuIcon;

    [SerializeField]
    private GameObject SideMenu;

    [SerializeField]
    private Sprite EnabledSprite;

    [SerializeField]
    private Sprite DisabledSprite;
    
    [SerializeField]
    private ScaleTweener[] HiddenMenuButtons;

    [SerializeField]
    private ScaleTweener[] GameMenuButtons;

    [SerializeField]
    private GameObject SideBAlert;

    [SerializeField]
    private VerticalLayoutGroup LayoutGroup;



    public bool toggle
    {
        get
        {
            return HiddenMenuButtons[0].gameObject.activeInHierarchy;
        }
    }

    public void ToggleMenuGroup()
    {
        // No toggling during a mini game, so the menu keeps its state.
        if (MiniGameManager.OnMiniGame)
            return;
        if (toggle)
        {
            DisableMenuGroup();
        }
        else
        {
            EnableMenuGroup();

        }
    }

    public void DisableMenuGroup()
    {
        MenuIcon.sprite = EnabledSprite;
        for (int i = 0; i < HiddenMenuButtons.Length; i++)
        {

            HiddenMenuButtons[i].transform.parent.gameObject.SetActive(false);
            
        

        }

        for (int i = 0; i < GameMenuButtons.Length; i++)
        {

            GameMenuButtons[i].PlayTween();


        }

        // Turning the layout group off and on again makes it lay out its children anew after they
        // were shown or hidden.
        LayoutGroup.enabled = false;
        LayoutGroup.enabled = true;



    }

    public void EnableMenuGroup()
    {
        MenuIcon.sprite = DisabledSprite;
        for (int i = 0; i < HiddenMenuButtons.Length; i++)
        {

            HiddenMenuButtons[i].transform.parent.gameObject.SetActive(true);

            HiddenMenuButtons[i].PlayTween();


        }

        for (int i = 0; i < GameMenuButtons.Length; i++)
        {

            GameMenuButtons[i].PlayTween();


        }

        LayoutGroup.enabled = false;
        LayoutGroup.enabled = true;
    }



    /// <summary>
    /// While side B is locked, the side menu shows only once side A holds at least the population
    /// limit. The alert also shows then, unless a SideB_Alert_ key for the current world is stored.
    /// With B unlocked, the menu always shows.
    /// </summary>
    private void FixedUpdate()
    {
        if (!WorldSelector.instance.IsSideUnlocked(WorldManager.currentWorld, eWorldSide.B))
        {
            if (Garden.instance.GetTargetWorldPopulation(WorldManager.currentWorld, eWorldSide.A) >= WorldManager.WorldsPopulationLimit)
            {
                if (!PlayerPrefs.HasKey("SideB_Alert_" + WorldSelector.currentWorld))
                {
                    SideBAlert.gameObject.SetActive(true);
                }
                SideMenu.SetActive(true);
            }
            else
            {
                SideMenu.SetActive(false);
            }
        }
        else
        {
            SideMenu.SetActive(true);
        }

    }


}
