/*
 * A map panel whose static instance lets MapNode close it by deactivating its GameObject.
 */
using UnityEngine;
using Google2u;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MapSelectorUI : UIGroup {
    public static MapSelectorUI instance; 
    void Start()
    {
        // Assigned in Start, so it is unset until this panel has started once.
        instance = this;
    }

    public void DisableSelf()
    {
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
       
    }
}
