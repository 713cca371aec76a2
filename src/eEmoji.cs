/// <summary>
/// The TextMeshPro sprite index of each inline icon (see Emojier).
/// </summary>
public enum eEmoji
{
    coin = 0,
    gem = 1
}
