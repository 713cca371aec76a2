/*
 * Shows one stat: FilLData sets the icon sprite and the label text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatCard : MonoBehaviour
{
    public Image statImage;    
    public TextMeshProUGUI statLabel;    
    public void FilLData(Sprite statImageToDraw, string statValue)
    {
        statImage.sprite = statImageToDraw;
        statLabel.text = statValue.ToString();
    }
}
