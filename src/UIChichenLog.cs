/*
 * Shows a grid of slots for one world's creatures. A creature unlocked in ChichenLog gets its idle
 * sprite, and any other gets DisabledChichenSprite. The player pages through worlds in enum order,
 * wrapping at both ends. EnableViewer sets selectedWorld, the paging methods step from it, and
 * GoToWorld sends it to the curtain transition.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChichenLog : MonoBehaviour
{
    public GameObject ChichenViewer;
    public Image WorldBadge;
    public Sprite DisabledChichenSprite;

    public ChichenLogSlot[] slots;
    public ScaleTweener tween;
    public TextMeshProUGUI worldName;
    public eWorlds selectedWorld;
    public PalsWindow palsWindow;

    public Button travelButton;

    public BFD_NewChichen newChichenBFD;

    /// <summary>
    /// When true, the next disable clears it and enables the share button trigger once.
    /// </summary>
    public bool wasLastWindow = false;


    /// <summary>
    /// Static, so the side persists across instances. EnableCurrentWorldSlot copies it from
    /// WorldSelector.
    /// </summary>
    public static eWorldSide sideToDraw = eWorldSide.A;

    public UIIntersitialGroup intersitial;

    public void EnableCurrentWorldSlot()
    {
        selectedWorld = WorldSelector.currentWorld;
        sideToDraw = WorldSelector.currentSide;
        gameObject.SetActive(true);
        EnableViewer(selectedWorld, sideToDraw);

    }

    /// <summary>
    /// Collects slots from ChichenViewer's children, inactive ones included, only when none are
    /// assigned.
    /// </summary>
    void LoadSlots()
    {
        if (slots == null || slots.Length == 0)
        {
            slots = ChichenViewer.GetComponentsInChildren<ChichenLogSlot>(true);



        }
    }
   

    /// <summary>
    /// Reports the creature before the slots are drawn, then plays the new-creature effect at its
    /// slot. The list index is reused as a slot index, so the creature must be within the first
    /// slots.Length entries.
    /// </summary>
    public void  EnableViewerWBFD(eWorlds worldToLoad, ChichenRawData data)
    {
        WorldData world = WorldManager.GetWorldData(worldToLoad);
        ChichenLog.ReportChichen(data);
        EnableViewer(worldToLoad, eWorldSide.A);
        gameObject.SetActive(true);
        for (int i = 0; i <  world.chichensOnLevel.Count; i++)
        {
            if (world.chichensOnLevel[i].UniqueId == data.UniqueId)
            {
                newChichenBFD.EnableBFD(slots[i].transform.position, data.GetSprite(eChichenAction.Idle, 0), null);
                break;
            }
        }

    }

    private void OnDisable()
    {
        if(wasLastWindow)
        {
            wasLastWindow = false;
            LastWindowCall();
        }
    }

    public void LastWindowCall()
    {
        CanvasManager.instance.shareButton.EnableTrigger();
    }


    public void EnableViewer(eWorlds worldToLoad, eWorldSide side)
    {
        LoadSlots();
        // Travel is offered only for a world other than the current one.
        travelButton.interactable = !(WorldManager.currentWorld == worldToLoad);
        WorldData world = WorldManager.GetWorldData(worldToLoad);
        WorldBadge.sprite = WorldManager.GetWorldBadge(worldToLoad);
        worldName.color = WorldManager.GetWorldColor(worldToLoad);
        worldName.text = WorldManager.GetWorldName(worldToLoad);
        // Slots past the creature count are hidden. With 12 slots and 9 creatures, slots 9 to 11
        // hide.
        for (int i = 0; i < slots.Length; i++)
        {
            if(i < world.chichensOnLevel.Count)
            {
                if (ChichenLog.isChichenUnlocked(world.chichensOnLevel[i].UniqueId))
                {
                    slots[i].FillData(world.chichensOnLevel[i].IdleSprites[0], eChichenRarity.common);
                }
                else
                {
                    slots[i].FillData(DisabledChichenSprite, eChichenRarity.common);

                }
                slots[i].gameObject.SetActive(true);

            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }
        selectedWorld = worldToLoad;
        tween.PlayTween();

    }

    public void DrawNextWorld()
    {
        // Treats enum values as 0 to count minus one. With 5 worlds, index 4 wraps to 0.
        int next = (int)selectedWorld;
        next++;
        if(next >= Enum.GetNames(typeof(eWorlds)).Length)
        {
            next = 0;
        }
        EnableViewer((eWorlds)next,sideToDraw);

    }

    public void DrawPreviousWorld()
    {
        int previous = (int)selectedWorld;
        previous--;
        if (previous < 0)
        {
            // With 5 worlds, stepping back from 0 gives 4.
            previous = Enum.GetNames(typeof(eWorlds)).Length-1;
        }
        EnableViewer((eWorlds)previous, sideToDraw);

    }

    public void GoToWorld()
    {      
        // The call is ignored if a transition is already running, but the log still closes.
        intersitial.RunRightAnimation(selectedWorld);
        gameObject.SetActive(false);
    }



}
