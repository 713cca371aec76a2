/*
 * Shows one log entry. FillData sets the portrait sprite and turns on as many star objects as the
 * rarity calls for: none for common and three for epic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChichenLogSlot : MonoBehaviour
{
    [SerializeField] private Image PortraitImage;
    [SerializeField] public GameObject[] star;

    public void FillData(Sprite ChichenPortrait, eChichenRarity rarity)
    {
        PortraitImage.sprite = ChichenPortrait;

        // Only the first three star entries are touched, so the array needs at least three. A
        // rarity outside the four cases leaves the stars as they were.
        switch (rarity)
        {
            case eChichenRarity.common:
                star[0].SetActive(false);
                star[1].SetActive(false);
                star[2].SetActive(false);

                break;
            case eChichenRarity.uncommon:
                star[0].SetActive(true);
                star[1].SetActive(false);
                star[2].SetActive(false);
                break;
            case eChichenRarity.rare:
                star[0].SetActive(true);
                star[1].SetActive(true);
                star[2].SetActive(false);
                break;
            case eChichenRarity.epic:
                star[0].SetActive(true);
                star[1].SetActive(true);
                star[2].SetActive(true);
                break;        
        }
    }
}
