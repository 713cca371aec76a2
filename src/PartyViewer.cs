/*
 * Drives a party window that browses worlds and their A/B sides. It holds the selected world and
 * side, refreshes the badge, label and side sprite, and redraws the PartySelector table for that
 * pair. OnEnable starts from the current world and side, and the next and previous methods step
 * through the eWorlds enum with wraparound. Side B is offered only when the world selector reports
 * it unlocked; otherwise the side is forced to A before drawing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class PartyViewer : MonoBehaviour
{
    public PartySelector palsWindow;
    public Image worldBadge;
    public TextMeshProUGUI worldLabel;
    public GameObject SideSwapButton;
    public Image sideImage;
    public Image sideWorldImage;
    public Sprite SideASprite;
    public Sprite SideBSprite;

    eWorlds selectedWorld = WorldManager.currentWorld;
    eWorldSide selectedSide = WorldManager.currentSide;
    bool resetDraw = true;

    void OnEnable()
    {
        if (resetDraw)
        {
            selectedWorld = WorldManager.currentWorld;
        }

        worldBadge.sprite = WorldManager.GetWorldBadge(selectedWorld);
        sideWorldImage.sprite = worldBadge.sprite;

        worldLabel.color = WorldManager.GetWorldColor(selectedWorld);
        worldLabel.text = WorldManager.GetWorldName(selectedWorld);

        // The side restarts from the current one on every enable, before CheckSideUnlock may force
        // it back to A.
        selectedSide = WorldManager.currentSide;

        CheckSideUnlock();

        palsWindow.DrawTable(selectedWorld, WorldManager.GetWorldData(selectedWorld), selectedSide);

        UpdateSideSprite();
    }

    public void SwapSide()
    {
        // Toggles without checking unlock; CheckSideUnlock and CheckWorldSide hide the swap button
        // while B is locked.
        selectedSide = selectedSide == eWorldSide.A ? eWorldSide.B : eWorldSide.A;
        palsWindow.DrawTable(selectedWorld, WorldManager.GetWorldData(selectedWorld), selectedSide);
        UpdateSideSprite();
    }

    void UpdateSideSprite()
    {
        sideImage.sprite = selectedSide == eWorldSide.A ? SideASprite : SideBSprite;
    }

    void CheckSideUnlock()
    {
        if (WorldSelector.instance.IsSideUnlocked(selectedWorld, eWorldSide.B))
        {
            SideSwapButton.SetActive(true);
        }
        else
        {
            selectedSide = eWorldSide.A;
            SideSwapButton.SetActive(false);
        }
    }

    void CheckWorldSide()
    {
        if (WorldSelector.instance.IsSideUnlocked(selectedWorld, eWorldSide.B))
        {
            // Unlike CheckSideUnlock, this takes the side from WorldSelector instead of keeping
            // the viewer's own choice.
            selectedSide = WorldSelector.currentSide;
            SideSwapButton.SetActive(true);
        }
        else
        {
            selectedSide = eWorldSide.A;
            SideSwapButton.SetActive(false);
        }
    }

    public void ResetDraw()
    {
        resetDraw = true;
    }

    public void DrawNextWorld()
    {
        var worldNumber = (int)selectedWorld;
        worldNumber++;

        // Assumes the enum values run 0..n-1: with three worlds, stepping on from 2 gives 3, which
        // wraps to 0.
        if (worldNumber >= System.Enum.GetNames(typeof(eWorlds)).Length)
        {
            worldNumber = 0;
        }

        selectedWorld = (eWorlds)worldNumber;

        worldBadge.sprite = WorldManager.GetWorldBadge(selectedWorld);

        worldLabel.color = WorldManager.GetWorldColor(selectedWorld);
        worldLabel.text = WorldManager.GetWorldName(selectedWorld);

        sideWorldImage.sprite = worldBadge.sprite;

        CheckWorldSide();

        palsWindow.DrawTable(selectedWorld, WorldManager.GetWorldData(selectedWorld), selectedSide);

        UpdateSideSprite();
    }

    public void DrawPreviousWorld()
    {
        var worldNumber = (int)selectedWorld;
        worldNumber--;

        if (worldNumber < 0)
        {
            // Stepping back from 0 wraps to the last value, which is 2 when there are three
            // worlds.
            worldNumber = System.Enum.GetNames(typeof(eWorlds)).Length - 1;
        }

        selectedWorld = (eWorlds)worldNumber;

        worldBadge.sprite = WorldManager.GetWorldBadge(selectedWorld);
        worldLabel.color = WorldManager.GetWorldColor(selectedWorld);
        worldLabel.text = WorldManager.GetWorldName(selectedWorld);
        sideWorldImage.sprite = worldBadge.sprite;

        CheckWorldSide();
        palsWindow.DrawTable(selectedWorld, WorldManager.GetWorldData(selectedWorld), selectedSide);

        UpdateSideSprite();
    }
}
