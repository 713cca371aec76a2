/// <summary>
/// Index into GameEmmiterController.emitters.
/// </summary>
public enum eEmitterType
{
    GoldTap = 0
}
