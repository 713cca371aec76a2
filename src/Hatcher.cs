/*
 * Shows a hatch popup over a timed egg and charges coins to open it at once. The price comes from
 * the egg's remaining open time. While the FREE_OPEN key is missing from PlayerPrefs the price is
 * 0 and the label says free. TryOpenEgg sets that key only after a purchase succeeds, so later
 * eggs are priced by time. While the popup is active, FixedUpdate replays its scale tween every 2
 * seconds.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Hatcher : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI label;
    [SerializeField] TextMeshProUGUI hatcherPrice;
    TimedEgg eggToOpen;
    [SerializeField] ScaleTweener tween;
    [SerializeField] Button button;
    [SerializeField] Button exitButton;
    eCurrencyType priceType;
    int price = 1;
    public float lastPop;

    public void EnableHatcher(TimedEgg egg)
    {
        // During the tutorial the call returns at once, and the popup stays as it was.
        if (TutorialManager.onTutorial)
        {
            return;
        }

        button.interactable = !TutorialManager.onTutorial;

        eggToOpen = egg;
        // Only x follows the egg, so the popup keeps its own height and depth.
        transform.localPosition = new Vector3(egg.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        gameObject.SetActive(true);
        tween.PlayTween();
        SetText();
        // Stamping the time here delays the next pulse in FixedUpdate until 2 seconds after this
        // opening tween.
        lastPop=Time.timeSinceLevelLoad;
    }

    void SetText()
    {
        exitButton.gameObject.SetActive(true);
        SetHatchPrice();
    }

    void SetHatchPrice()
    {
        

        TimeSpan span = eggToOpen.GetOpenSpan();

        // The key is missing until a purchase succeeds, so the first open is free.
        if (!PlayerPrefs.HasKey("FREE_OPEN"))
        {
            if (!PlayerPrefs.HasKey("COINS_REWARDED"))
            {
                PlayerPrefs.SetInt("COINS_REWARDED", 1);
            }

            price = 0;
            hatcherPrice.text = LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.general_free);
        }
        else
        {
            price = GetHatchPrice(span);
            hatcherPrice.text = price + Emojier.GetEmoji(eEmoji.coin);
        }
    }

    /// <summary>
    /// Bands are tested from longest to shortest, and the first match wins. For example, 30 minutes
    /// gives 250, exactly 61 minutes gives 750 and 45 seconds gives 50. A span of 30 seconds or
    /// less gives 10, and so does a negative one.
    /// </summary>
    public static int GetHatchPrice(TimeSpan span)
    {
        if (span.TotalMinutes > 61f)
        {
            return 2000;
        }
        else if (span.TotalMinutes > 45f)
        {
            return 750;
        }
        else if (span.TotalMinutes > 10f)
        {
            return 250;
        }
        else if (span.TotalMinutes > 5f)
        {
            return 200;
        }
        else if (span.TotalMinutes > 1f)
        {
            return 150;
        }
        else if (span.TotalSeconds <= 30f)
        {
            return 10;
        }
        else if (span.TotalMinutes <= 1f)
        {
            return 50;
        }

        return 0;
    }

    public void DisableHatcher()
    {

        gameObject.SetActive(false);
    }

    public void TryOpenEgg()
    {

        // On a free open the price is 0 here.
        if (Inventory.PurchaseWithCoins(price))
        {
            if (!PlayerPrefs.HasKey("FREE_OPEN"))
            {
                PlayerPrefs.SetInt("FREE_OPEN", 1);
            }
            eggToOpen.ForceOpen();
            DisableHatcher();
        }
        else
        {
            CanvasManager.instance.EnableShop();
        }
    }

    private void FixedUpdate()
    {
        // The pulse is timed by time since level load, not by counting frames.
        if(lastPop+2f < Time.timeSinceLevelLoad)
        {
            lastPop = Time.timeSinceLevelLoad;
            tween.PlayTween();
        }
    }
}
