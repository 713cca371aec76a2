/*
 * Draws the stamina, strength and weapon stats, reacting to UserStats events for eggnergy and
 * weapon life. A created weapon turns the stamina and strength pairs gold and shows the weapon
 * pair and its image. A destroyed weapon reverts those pairs and hides the weapon pair. While a
 * weapon is held, the stamina label shows its durability instead of eggnergy.
 */
using Google2u;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bundles one stat's background and outline. PlayTweens null-checks each tween, so any can be left
/// unassigned.
/// </summary>
[Serializable]
public class UIStatPair
{
    public GameObject Outline;
    public UnityEngine.UI.Image BackgroundRenderer;

    public Sprite normalSprite;

    public Sprite goldSprite;

    public ScaleTweener tween;
    public ImageAlphaTweener alphaTweener;
    public ScaleTweener outlineTween;
    public ColorTwener colorTween;


    /// <summary>
    /// A missing gold sprite keeps the current background, but the tweens still play.
    /// </summary>
    public void SetGolden()
    {
        if (goldSprite != null)
        {
            BackgroundRenderer.sprite = goldSprite;


        }
        PlayTweens();
    }


    public void SetNormal()
    {
        if (normalSprite != null)
        {
            BackgroundRenderer.sprite = normalSprite;

        }
        PlayTweens();

    }

    /// <summary>
    /// Hides outline and background without playing any tween.
    /// </summary>
    public void Disable()
    {
        Outline.gameObject.SetActive(false);
        BackgroundRenderer.gameObject.SetActive(false);
    }

    public void Enable()
    {
        Outline.gameObject.SetActive(true);
        BackgroundRenderer.gameObject.SetActive(true);
        PlayTweens();

    }

    public void PlayTweens()
    {
        // The scale and outline tweens play only together. If either is missing, neither plays.
        if(tween != null && outlineTween!= null)
        {
            outlineTween.PlayTween();
            tween.PlayTween();
        }

        if (colorTween != null)
        {
            colorTween.PlayTween();
        }

        // The alpha tween is skipped while its object is inactive in the hierarchy.
        if (alphaTweener != null && alphaTweener.gameObject.activeInHierarchy)
        {
            alphaTweener.PLayTween();
        }
    }
}

public class UIStatsGroup : UIGroup
{

    /// <summary>
    /// Values index statPairs, so the array must be ordered weapon, stamina, strength.
    /// </summary>
    private enum eStatID
    {
        weapon,
        stamina,
        strength
    }

    [SerializeField]
    private UIStatPair[] statPairs;

    [SerializeField]
    private Image WeaponImage;

    [SerializeField]
    private TextMeshProUGUI floorLabel;

    [SerializeField]
    private Slider StaminaFill;

    [SerializeField]
    private TextMeshProUGUI staminaLabel;

    [SerializeField]
    private TextMeshProUGUI strLabel;

    public AlphaFill CoDBleed;

    private void Awake()
    {
        // These static events are unsubscribed in OnDestroy.
        UserStats.eggnergyChanged += UpdateEggnergy;

        UserStats.WeaponCreated += DrawCreatedWeapon;
        UserStats.WeaponUsed += UpdateWeapon;
        UserStats.WeaponDestroyed += DestroyWeapon;
    }

    private void OnDestroy()
    {
        UserStats.eggnergyChanged -= UpdateEggnergy;

        UserStats.WeaponCreated -= DrawCreatedWeapon;
        UserStats.WeaponUsed -= UpdateWeapon;
        UserStats.WeaponDestroyed -= DestroyWeapon;
    }

    public override void EnableGroup()
    {
        base.EnableGroup();
        this.strLabel.text = "" + UserStats.strenght;
        this.staminaLabel.text = (!UserStats.hasWeapon) ? "" + UserStats.eggnergy : "" + UserStats.weapon.durability;
       

    }

    /// <summary>
    /// Reads strength from UserStats rather than from the parameter.
    /// </summary>
    void UpdateSTR(int value)
    {
        this.strLabel.text = "" + UserStats.strenght;
    }

    private void UpdateEggnergy(int value)
    {
        // Negative values leave the fill, label and tween untouched.
        if (value < 0)
        {
            return;
        }

        

        if (value == 0)
        {
            
            // Zero empties the bar, while any positive value maps to at least 0.013, so a little
            // fill stays visible.
            StaminaFill.value = 0;
        }
        else
        {
            // With a limit of 10, a value of 5 gives InverseLerp 0.5 and a fill of 0.013 + 0.987 ×
            // 0.5 = 0.5065. Values above the limit clamp to 1.
            StaminaFill.value = Mathf.Lerp(0.013f, 1f, Mathf.InverseLerp(0, UserStats.GetLimitEggnergy(), value));

        }
        this.staminaLabel.text = (!UserStats.hasWeapon) ? "" + value : "" + UserStats.weapon.durability;
        statPairs[(int)eStatID.stamina].PlayTweens();



    }

    /// <summary>
    /// Refreshes both labels and the bar from UserStats, and plays the stamina pair's tweens
    /// through UpdateEggnergy.
    /// </summary>
    public override void ReDraw()
    {
        
        UpdateSTR(UserStats.strenght);
        UpdateEggnergy(UserStats.eggnergy);

    }

    private void DrawCreatedWeapon(Weapon newWeapon)
    {
        statPairs[(int)eStatID.stamina].SetGolden();
        statPairs[(int)eStatID.strength].SetGolden();
        statPairs[(int)eStatID.weapon].Enable();
        this.WeaponImage.sprite = newWeapon.WeaponImage;
        ReDraw();
    }

    /// <summary>
    /// Every weapon use redraws, so the durability in the stamina label stays current.
    /// </summary>
    private void UpdateWeapon(Weapon weapon)
    {
        ReDraw();
    }

    private void DestroyWeapon(Weapon weapon)
    {
        statPairs[(int)eStatID.stamina].SetNormal();
        statPairs[(int)eStatID.strength].SetNormal();
        statPairs[(int)eStatID.weapon].Disable();
        ReDraw();
    }
}
