using UnityEngine;

/// <summary>
/// Opens the running deal. The first deal is the starter pack; once a deal cycle has ended
/// (GamePopUps sets "Starter_Pack") the regular deal takes its place.
/// </summary>
public class StoreActions : MonoBehaviour
{
    public static StoreActions instance;

    [SerializeField] PromotionGroupUI promotionGroup;

    [Header("Starter pack")]
    [SerializeField] int starterProductId = 0;
    [SerializeField] int starterCoins = 500;
    [SerializeField] int starterGems = 10;

    [Header("Deal")]
    [SerializeField] int dealProductId = 1;
    [SerializeField] int dealCoins = 1500;
    [SerializeField] int dealGems = 25;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only while the deal notice still counts down (the "DEAL_NOTIFICATION" date of GamePopUps).
    /// </summary>
    public void TrySpawnPromotion()
    {
        if (UnbiasedTime.Instance.Now() >= DateEvents.GetDate("DEAL_NOTIFICATION"))
            return;

        if (!PlayerPrefs.HasKey("Starter_Pack"))
            promotionGroup.EnablePromotion(starterProductId, starterCoins, starterGems);
        else
            promotionGroup.EnablePromotion(dealProductId, dealCoins, dealGems);
    }
}
