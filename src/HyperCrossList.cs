using UnityEngine;
using RensaVia.CrossPromotion;

/// <summary>
/// Fills each banner slot with the game at the same index; items past the end of the list are
/// left as they are.
/// </summary>
public class HyperCrossList : MonoBehaviour
{
    public HyperCrossGameObject[] items;

    public void Awake()
    {
        // Subscribes in Awake and unsubscribes in OnDestroy, so a destroyed instance is not left
        // referenced by the static event.
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    void OnDestroy()
    {
        CrossPromotionState.SuccessGamesEvent -= HandleGames;
    }

    void OnEnable()
    {
        HandleGames(CrossPromotionState.games);
    }

    private void HandleGames(HyperGame[] games)
    {
        if (games == null)
        {
            return;
        }

        for (int i = 0; i < items.Length && i < games.Length; i++)
        {
            items[i].game = games[i];
        }
    }
}
