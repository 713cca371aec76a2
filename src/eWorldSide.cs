/// <summary>
/// The two sides of a garden; side A is the one every world starts with.
/// </summary>
public enum eWorldSide
{
    A = 0,
    B = 1
}
