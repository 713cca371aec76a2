/*
 * Drives the panel for placing a new creature into a world's party. EnableDualSelector or
 * EnableSelector stores the creature's data, name row, scale and descriptions in fields and draws
 * the party tables, and the later button handlers read those fields. A swap goes through
 * TriggerChange, which records the slot, its price and side, and then ConfirmChange, which swaps
 * in the garden and pays the price as coin particles. Adding without a swap goes through
 * AddChichenToWorld or the side purchaser, then ConfirmAdd. A selector must have run first,
 * because every handler uses the stored creature and world.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using TMPro;
using UnityEngine.Rendering;

public class UIChichenChanger : MonoBehaviour
{

    public RectTransform bgTransform;
    public GameObject singleWindow;
    public PalsWindow palsWindow;
    public GameObject dualWindow;
    public PalsWindow dualPartyWindowA;
    public PalsWindow dualPartyWindowB;
    public GameObject AddAButton;
    public GameObject AddBButton;
    public NewSidePurchaser sidePurchaser;

    public UnityEngine.UI.Image newPalSprite;
    public Button KeepChichen;
    public GameObject confirmation;
    /// <summary>
    /// Set by TriggerChange and read by ConfirmChange.
    /// </summary>
    public PalsSlot slotToChange;

    /// <summary>
    /// These fields are set by the selectors and reused by ConfirmChange, ConfirmAdd and
    /// EnableSavedChichenChanger, so they hold the last creature until a selector runs again.
    /// </summary>
    ChichenRawData chichenToChange;
    int nameID;

    [SerializeField]
    TextMeshProUGUI nameLabel;

    [SerializeField]
    TextMeshProUGUI tittleLabel;

    eWorlds world;

    int[] DescriptionsToChange;

    /// <summary>
    /// Coins owed for the payout: the slot price from TriggerChange, or the common base price from
    /// GiveNonSwapReward.
    /// </summary>
    int swapReward;

    /// <summary>
    /// Stays 1 until a selector stores the creature's scale.
    /// </summary>
    private float ScaleToChange = 1;


    /// <summary>
    /// DrawStars indexes elements 0 to 2, so at least three are needed.
    /// </summary>
    public GameObject[] stars;

    /// <summary>
    /// Set by TriggerChange, AddChichenToWorld or OnSidePurchased, and read by ConfirmChange and
    /// ConfirmAdd.
    /// </summary>
    eWorldSide sideToAdd;

    /// <summary>
    /// Opens the panel with both sides' tables. A null creature logs an error and leaves the fields
    /// and the panel unchanged.
    /// </summary>
    public void EnableDualSelector(eWorlds World,ChichenRawData ChichenToChange, int NameID,float Scale, int[] Descriptions)
    {
        if (ChichenToChange == null)
        {

            Debug.LogError("There was no chichen to change");
            return;
        }

        ScaleToChange = Scale;
        chichenToChange = ChichenToChange;
        DescriptionsToChange = Descriptions;
        nameID = NameID;
        world = World;

        // The world name is wrapped in a TextMeshPro colour tag built from the world colour as an
        // RGB hex string, between the general_your and general_full texts.
        tittleLabel.text = LanguageWizard.GetGameText(GameTexts.rowIds.general_your) + " <color=#" + ColorUtility.ToHtmlStringRGB(WorldManager.GetWorldColor(world)) + ">" + WorldManager.GetWorldName(world) + "</color> " + LanguageWizard.GetGameText(GameTexts.rowIds.general_full);
        // The name comes from the _EN column of the Names row at nameID, so nameID must be a valid
        // row index.
        nameLabel.text = LanguageWizard.GetGameText(GameTexts.rowIds.garden_makespace) + "  <color=#E6FB32>" + Names.Instance.Rows[nameID]._EN + "</color>";

        newPalSprite.sprite = ChichenToChange.GetRandomSprite();
        gameObject.SetActive(true);
        // Rarity is always passed as common here, so all three stars are hidden.
        DrawStars(eChichenRarity.common);

        EnableDualPartyViewer();


        // Below the per-side population cap the side can take the new creature without a swap.
        if(WorldManager.GetWorldPopulation(World,eWorldSide.A) < WorldManager.WorldsPopulationLimit)
        {
            AddAButton.SetActive(true);
        }
        else
        {
            AddAButton.SetActive(false);

        }

        // Side B is checked on its own, so both, one or neither add button can show.
        if (WorldManager.GetWorldPopulation(World, eWorldSide.B) < WorldManager.WorldsPopulationLimit)
        {
            AddBButton.SetActive(true);
        }
        else
        {
            AddBButton.SetActive(false);

        }

    }

    /// <summary>
    /// Works like EnableDualSelector, but draws only side A's table into the single window.
    /// </summary>
    public void EnableSelector(eWorlds World, ChichenRawData ChichenToChange, int NameID, float Scale, int[] Descriptions)
    {

        if(ChichenToChange == null)
        {

            Debug.LogError("There was no chichen to change");
            return;
        }

        ScaleToChange = Scale;
        chichenToChange = ChichenToChange;
        DescriptionsToChange = Descriptions;
        nameID = NameID;
        world = World;
        tittleLabel.text = LanguageWizard.GetGameText(GameTexts.rowIds.general_your) + " <color=#" + ColorUtility.ToHtmlStringRGB(WorldManager.GetWorldColor(world)) + ">" + WorldManager.GetWorldName(world) + "</color> " + LanguageWizard.GetGameText(GameTexts.rowIds.general_full);
        nameLabel.text = LanguageWizard.GetGameText(GameTexts.rowIds.garden_makespace) + "  <color=#E6FB32>" + Names.Instance.Rows[nameID]._EN + "</color>";

        newPalSprite.sprite = ChichenToChange.GetRandomSprite();
        gameObject.SetActive(true);
        DrawStars(eChichenRarity.common);

        EnablePartyViewer();

    }

    /// <summary>
    /// Lights one star per step above common: common 0, uncommon 1, rare 2.
    /// </summary>
    void DrawStars(eChichenRarity rarity)
    {
        switch (rarity)
        {
            case eChichenRarity.common:

                stars[0].SetActive(false);
                stars[1].SetActive(false);
                stars[2].SetActive(false);

                break;

            case eChichenRarity.uncommon:
                stars[0].SetActive(true);
                stars[1].SetActive(false);
                stars[2].SetActive(false);

                break;


            case eChichenRarity.rare:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(false);
                break;


            // Any other rarity lights all three stars.
            default:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(true);

                break;

        }
    }

    public void EnablePartyViewer()
    {
        palsWindow.DrawTable(world, WorldManager.GetWorldData(world),eWorldSide.A);
        dualWindow.SetActive(false);
        singleWindow.gameObject.SetActive(true);

    }

    /// <summary>
    /// Both tables draw from the same world data, one per side.
    /// </summary>
    public void EnableDualPartyViewer()
    {
        dualPartyWindowA.DrawTable(world, WorldManager.GetWorldData(world), eWorldSide.A);
        dualPartyWindowB.DrawTable(world, WorldManager.GetWorldData(world), eWorldSide.B);
        singleWindow.SetActive(false);
        dualWindow.SetActive(true);

    }

    public void DisableChichenChanger()
    {
        palsWindow.gameObject.SetActive(false);

    }

    /// <summary>
    /// Only records the pick and asks for confirmation. The garden is untouched until
    /// ConfirmChange.
    /// </summary>
    public void TriggerChange(PalsSlot slot)
    {
        slotToChange = slot;
        swapReward = slot.Price;
        sideToAdd = slot.side;
        confirmation.SetActive(true);

    }



    /// <summary>
    /// Swaps the stored creature into the recorded slot's ChildIndexID on the recorded side. It
    /// then spawns 17 coin particles whose callbacks pay the reward, and closes the confirmation
    /// and the panel.
    /// </summary>
    public void ConfirmChange()
    {
        Garden.instance.SwapChichen(world, slotToChange.ChildIndexID, nameID, chichenToChange, ScaleToChange, DescriptionsToChange,sideToAdd);
        ParticleManager.instance.SpawnBunch(17, new Vector3(0, -5.1f, 0), ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, 0.1f, AddLeftReward,AddSingleCoin);
        confirmation.SetActive(false);
        gameObject.SetActive(false);
        CanvasManager.instance.shareButton.EnableTrigger();
    }

    /// <summary>
    /// Pays the common base price through the same particle payout, without touching the garden or
    /// closing the panel.
    /// </summary>
    public void GiveNonSwapReward()
    {
        swapReward = PalsWindow.GetBasePrice(eChichenRarity.common);

        ParticleManager.instance.SpawnBunch(17, new Vector3(0, -5.1f, 0), ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, 0.1f, AddLeftReward,AddSingleCoin);

    }

    /// <summary>
    /// The int comes from the UI and is cast to eWorldSide. Nothing is added unless the
    /// confirmation calls ConfirmAdd.
    /// </summary>
    public void AddChichenToWorld(int side)
    {
        sideToAdd = (eWorldSide)(side);
        GenericConfirmation.instance.Ask(LanguageWizard.GetGameText(GameTexts.rowIds.general_question), ConfirmAdd);
    }

    /// <summary>
    /// Adds the stored creature to sideToAdd without removing anyone.
    /// </summary>
    public void ConfirmAdd()
    {
        Garden.instance.ForceAddToSide(chichenToChange, nameID, ScaleToChange, DescriptionsToChange,sideToAdd,world);
        gameObject.SetActive(false);
    }

    void AddSingleCoin()
    {
        Inventory.AddCoins(1);
        SoundManager.PlayRandomCoinSound();
    }

    void AddLeftReward()
    {
        // With a slot price of 40, this call adds 24 coins.
        Inventory.AddCoins(swapReward-16);
        SoundManager.PlayRandomCoinSound();

    }

    /// <summary>
    /// On a successful purchase, OnSidePurchased adds the creature to the new side.
    /// </summary>
    public void EnableSidePurchaser()
    {
        sidePurchaser.EnablePurchaser(world,OnSidePurchased);
    }

  




    /// <summary>
    /// A purchased side is always B, so the creature goes straight there.
    /// </summary>
    void OnSidePurchased()
    {
        sideToAdd = eWorldSide.B;
        ConfirmAdd();
    }

    /// <summary>
    /// Reopens the dual selector from the stored fields. If no creature was ever stored,
    /// EnableDualSelector logs an error and returns before drawing.
    /// </summary>
    public void EnableSavedChichenChanger()
    {
        EnableDualSelector(world, chichenToChange, nameID, ScaleToChange, DescriptionsToChange);
        gameObject.SetActive(true);


    }


}
