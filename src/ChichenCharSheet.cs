/*
 * Shows the stats of one chichen and hides the party selector while the sheet is open. From the
 * sheet the player can rename or sell the chichen. A sale asks for confirmation first. It then
 * removes the chichen from the Garden and starts a burst of coin particles. Each single-coin
 * callback adds one coin, and the final callback adds the rest and closes the sheet. OnReward
 * keeps the sell button disabled until that happens.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Framwork.Managers;
using Google2u;

public class ChichenCharSheet : UIGroup
{
    [SerializeField] private PartySelector log;
    private eWorlds world;
    private eWorldSide side;
    private int id;
    [SerializeField] private Image portrait;
    [SerializeField] private TMP_InputField nameLabel;
    [SerializeField] private TextMeshProUGUI weightLabel;
    [SerializeField] private TextMeshProUGUI personalityLabel;
    [SerializeField] private TextMeshProUGUI descriptionLabel;
    [SerializeField] private TextMeshProUGUI secondDescriptionLabel;
    [SerializeField] private TextMeshProUGUI thirdDescriptionLabel;
    [SerializeField] private Image rarityImage;
    [SerializeField] private Sprite[] RaritySprites;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private Image worldCorner;
    [SerializeField] private Button sellButton;
    [SerializeField] private TextMeshProUGUI priceLabel;
    private int Price;
    /// <summary>
    /// True from the start of a sale until AddReward runs; Update uses it to block a second sale.
    /// </summary>
    private bool OnReward;
    public void EnableSheet(int ID, eWorlds iworld, Sprite ChichenPortrait, string name, string Weight, string Description, string SecondDescription, string ThirdDescription, eChichenRarity rarity,int price,eWorldSide lside)
    {
        portrait.sprite = ChichenPortrait;
        nameLabel.text = name;
        weightLabel.text = Weight;
        descriptionLabel.text = Description;
        secondDescriptionLabel.text = SecondDescription;
        thirdDescriptionLabel.text = ThirdDescription;

        world = iworld;
        side = lside;
        // The party selector is hidden here, and DisableWorld shows it again.
        log.gameObject.SetActive(false);
        gameObject.SetActive(true);
        worldCorner.sprite = WorldManager.GetWorldCorner(world);
        Price = price;
        // The TextMeshPro sprite tag adds icon 0 after the number.
        priceLabel.text = price.ToString()+"<sprite=0>";
        id = ID;
        // Rarity sets how many stars show: common 0, uncommon 1, rare 2, epic 3. Any other value
        // leaves the stars as the last sheet set them.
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
            case eChichenRarity.epic:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(true);
                break;
            default:
                break;
        }
        // Selling is offered only when more than one chichen lives in this world side. With a
        // population of 1 the button is hidden.
        sellButton.gameObject.SetActive(WorldManager.GetWorldPopulation(world,lside)>1);

        
    }

    public void DisableWorld()
    {
        gameObject.SetActive(false);
        log.gameObject.SetActive(true);
    }

    public void TrySellChichen()
    {
        GenericConfirmation.instance.Ask(LanguageWizard.GetGameText(GameTexts.rowIds.party_sellchichen) + nameLabel.text + " " + LanguageWizard.GetGameText(GameTexts.rowIds.general_for) + " " + Price.ToString() + "<sprite=0>?", SellChichen);
    }

    public void SellChichen()
    {
        OnReward = true;
        // The chichen is removed right away, while the coins arrive later through the particle
        // callbacks.
        Garden.instance.DeleteChichenAtIndex(id, world,side);
        ParticleManager.instance.SpawnBunch(10, sellButton.transform.position, ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins,0.05f,AddReward,AddSingleCoin);
    }

    private void AddSingleCoin()
    {
        Inventory.AddCoins(1);
        SoundManager.PlayRandomCoinSound();
    }

    public void AddReward()
    {
        // The final payout is Price minus 9. For a price of 50 this adds 41 coins.
        Inventory.AddCoins(Price-9);
        OnReward = false;
        DisableWorld();
        SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Oh_oh_misc);
    }

    public void ChangeName()
    {
        // An empty name clears the custom name and restores the default one. That default name is
        // then saved as the custom name by the following SetCustomName call.
        if(nameLabel.text == string.Empty)
        {
            PalsWindow.DeleteCustomName(id, world, side);
            nameLabel.text = PalsWindow.GetPalChichenName(id, world,side);
            
        }
        PalsWindow.SetCustomName(id, world, nameLabel.text, side);
    }

    private void Update()
    {
        // This runs every frame, so the button turns active again as soon as AddReward clears
        // OnReward.
        sellButton.interactable = !OnReward;
    }
}
