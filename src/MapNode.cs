/*
 * One tappable world on the map, bound to worldToSelect. When enabled and not hidden, it fills its
 * badge, name, colour, current-world marker and lock from WorldManager; a hidden node only turns
 * its labels off. Tapping a visible node other than the current world runs the interstitial
 * animation toward that world and closes the map selector.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
public class MapNode : MonoBehaviour {
    public eWorlds worldToSelect;
    public Image Badge;
    public TMPro.TextMeshProUGUI worldLabel;
    public GameObject currentLabel;
    public bool isHided;
    public Image Lock;

    public void OnEnable()
    {
        if(isHided == false)
        {
            Badge.sprite = WorldManager.GetWorldBadge(worldToSelect);
            worldLabel.gameObject.SetActive(true);
            worldLabel.text = WorldManager.GetWorldName(worldToSelect);
            worldLabel.color = WorldManager.GetWorldColor(worldToSelect);
            currentLabel.SetActive (WorldManager.currentWorld == worldToSelect);
            currentLabel.transform.parent.gameObject.SetActive(true);
            // The lock is shown while side A of the world is not unlocked.
            this.Lock.gameObject.SetActive(WorldManager.isWorldUnlocked(worldToSelect, eWorldSide.A) == false);
        }
        else
        {
            worldLabel.gameObject.SetActive(false);
            currentLabel.SetActive(false);
            currentLabel.transform.parent.gameObject.SetActive(false);
        }
       
    }
    public void OnTap()
    {
        if(isHided == false)
        {
            // Tapping the world already in use does nothing.
            if(WorldManager.currentWorld != worldToSelect)
            {
                UIIntersitialGroup.instance.RunRightAnimation(this.worldToSelect);
                MapSelectorUI.instance.DisableSelf();
            }
           
        }
      
    }
}
