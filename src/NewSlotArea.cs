/*
 * Holds an image and a text label for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NewSlotArea : MonoBehaviour
{
    public Image imageRenderer;
    public TextMeshProUGUI textRenderer;
}
