using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One row of the feed group: a chichen's picture, name, level, weight, fill and rarity stars.
/// Its feed button calls Feed; the row's index is its place among FeedGroupUI.feeds.
/// </summary>
public class FeedStats : MonoBehaviour
{
    [SerializeField] private Image chichenImage;
    [SerializeField] private TextMeshProUGUI nameLabel;
    [SerializeField] private TextMeshProUGUI levelLabel;
    [SerializeField] private TextMeshProUGUI weightLabel;
    [SerializeField] private TextMeshProUGUI fillLabel;
    [SerializeField] private Image fillBar;

    /// <summary>
    /// Like PalsSlot: common shows none, uncommon one, rare two, epic three.
    /// </summary>
    public GameObject[] stars;

    public void SetFeedData(Transform chichen, string name, int level, string weightText, float fill, float fillLimit, eChichenRarity rarity)
    {
        // The picture is the chichen's first idle frame; a chichen not shown in the garden has none.
        ChichenController controller = chichen != null ? chichen.GetComponent<ChichenController>() : null;
        if (chichenImage != null)
        {
            chichenImage.enabled = controller != null && controller.data != null;
            if (chichenImage.enabled)
                chichenImage.sprite = controller.data.IdleSprites[0];
        }

        nameLabel.text = name;
        levelLabel.text = "lv " + level;
        weightLabel.text = weightText;
        fillBar.fillAmount = fillLimit > 0 ? Mathf.Clamp01(fill / fillLimit) : 0;
        if (fillLabel != null)
            fillLabel.text = fill + "/" + fillLimit;

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < (int)rarity);
        }
    }

    /// <summary>
    /// The row's feed button.
    /// </summary>
    public void Feed()
    {
        Feeder.instance.FeedChichen(Array.IndexOf(Feeder.instance.feedGroup.feeds, this));
    }
}
