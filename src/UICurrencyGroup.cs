/*
 * Keeps the coin and gem labels in step with Inventory. The group listens to its change events for
 * its whole lifetime, calls Inventory.UpdateData on startup, and ReDraw reads the counts directly.
 */
using TMPro;
using UnityEngine;

using UnityEngine.UI;

public class UICurrencyGroup : UIGroup
{
    [SerializeField]
    private TextMeshProUGUI goldLabel;

    [SerializeField]
    private TextMeshProUGUI gemLabel;

    [SerializeField]
    ScaleTweener goldTween;

    [SerializeField]
    ScaleTweener gemTween;

    private void Awake()
    {
        // These static events are unsubscribed in OnDestroy, so a destroyed group is not called.
        Inventory.CoinCountChanged += UpdateCoins;
        Inventory.GemCountChanged += UpdateGems;
        Inventory.UpdateData();
    }

    private void OnDestroy()
    {
        Inventory.CoinCountChanged -= UpdateCoins;
        Inventory.GemCountChanged -= UpdateGems;
    }

    /// <summary>
    /// Each update plays the pulse tween and shows the raw count.
    /// </summary>
    void UpdateCoins(int value)
    {
        goldTween.PlayTween();
        goldLabel.text = value.ToString();

    }

    void UpdateGems(int value)
    {
        gemTween.PlayTween();
        gemLabel.text = value.ToString();

    }


    public override void ReDraw()
    {
        UpdateCoins(Inventory.GetCoinCount());
        UpdateGems(Inventory.GetGemCount());
        


    }

}
