/// <summary>
/// Names the two currency kinds, with coin as 0 and gem as 1.
/// </summary>
public enum eCurrencyType
{
    coin = 0,
    gem = 1
}
