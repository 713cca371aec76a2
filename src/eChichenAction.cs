/// <summary>
/// The value indexes the action tables of ChichenController (12 slots), so every value stays
/// below 12. Walk is slot 0 and Run is slot 3.
/// </summary>
public enum eChichenAction
{
    Walk = 0,
    Eat = 1,
    Idle = 2,
    Run = 3,
    Pop = 4,
    Sleep = 5,
    WalkHome = 6,
    WalkShare = 7,
    None = 8
}
