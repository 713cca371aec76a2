/// <summary>
/// Weapon rarity in four steps, from common as 0 up to epic as 3.
/// </summary>
public enum eWeaponRarity
{
    common = 0,
    uncommon = 1,
    rare = 2,
    epic = 3
}
