/// <summary>
/// Promo code reward kinds; the service's reward_type is compared in upper case with these names.
/// </summary>
public enum eRewardType
{
    COINS = 0,
    GEMS = 1
}
