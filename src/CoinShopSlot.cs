/*
 * Holds one offer's two labels, reward amount and gem price.
 */
using TMPro;
using UnityEngine;

public class CoinShopSlot : MonoBehaviour
{
    public TextMeshProUGUI RewardLabel;
    public TextMeshProUGUI PriceLabel;

    public int RewardValue = 150;
    public int GemPrice = 1;
}
