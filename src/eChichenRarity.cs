/// <summary>
/// Rarity of a chichen, from the plainest up; prestige moves a chichen one step up.
/// </summary>
public enum eChichenRarity
{
    common = 0,
    uncommon = 1,
    rare = 2,
    epic = 3
}
