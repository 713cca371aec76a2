/// <summary>
/// Index into CanvasManager.alerts.
/// </summary>
public enum eMenuAlerts
{
    Log = 0,
    MainMenu = 1,
    Party = 2
}
