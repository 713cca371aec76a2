/// <summary>
/// Index into GameCounter's counts.
/// </summary>
public enum eGameCount
{
    chichenTap = 0,
    goldFound = 1
}
