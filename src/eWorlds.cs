/// <summary>
/// The gardens in unlock order; NewGardenPurchaser prices each world after the one before it and
/// the viewers wrap over the values, so keep them 0..n-1 in this order.
/// </summary>
public enum eWorlds
{
    Forest = 0,
    Caves = 1,
    Dungeon = 2,
    Temple = 3,
    Darkness = 4,
    Ice = 5,
    Family = 6
}
