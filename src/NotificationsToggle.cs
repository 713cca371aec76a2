using UnityEngine;
using TMPro;

/// <summary>
/// The settings' notifications switch. Turning it off cancels every reminder (NotificationsState).
/// </summary>
public class NotificationsToggle : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI label;

    void OnEnable()
    {
        DrawState();
    }

    public void Toggle()
    {
        NotificationsState.notificationsEnabled = !NotificationsState.notificationsEnabled;
        DrawState();
    }

    void DrawState()
    {
        label.text = NotificationsState.notificationsEnabled ? "Notifications: on" : "Notifications: off";
    }
}
