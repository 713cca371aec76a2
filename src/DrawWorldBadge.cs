using UnityEngine;
using UnityEngine.UI;

public class DrawWorldBadge : MonoBehaviour
{
    [SerializeField]
    private Image badgeImage;
    private void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so redraws also run while disabled.
        WorldSelector.NewWorldSelected += DrawBadge;
    }

    private void OnDestroy()
    {
        WorldSelector.NewWorldSelected -= DrawBadge;
    }

     

    private void OnEnable()
    {
        DrawBadge();
    }

    public void DrawBadge()
    {
        // Draws nothing until EggsManager exists.
        if(badgeImage != null && EggsManager.instance != null)
        {
            badgeImage.sprite = WorldManager.GetWorldBadge( WorldManager.currentWorld);
        }
    }

 

   
}
