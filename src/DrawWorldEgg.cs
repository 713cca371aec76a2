/*
 * Keeps an image showing the egg sprite for the current world. It redraws whenever the object is
 * enabled and whenever WorldSelector raises NewWorldSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawWorldEgg : MonoBehaviour
{
    [SerializeField] private Image eggImage;

    private void Start()
    {
        // The subscription starts in Start and is removed in OnDestroy.
        WorldSelector.NewWorldSelected += DrawEgg;
    }

    private void OnDestroy()
    {
        WorldSelector.NewWorldSelected -= DrawEgg;
    }

    private void OnEnable()
    {
        DrawEgg();
    }

    public void DrawEgg()
    {
        // With no image or no EggsManager instance, nothing is drawn and the old sprite stays.
        if(eggImage != null && EggsManager.instance != null)
        {
            eggImage.sprite = EggsManager.instance.GetEggSprite(WorldManager.currentWorld);
        }
        
    }
}
