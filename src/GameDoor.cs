using UnityEngine;

/// <summary>
/// A door of a mini-game room. Its collider sits on PlayerGameInput's door mask. A door is open
/// while someone listens to DoorTaped (RoomData.OpenDoors subscribes to one door); Close drops the
/// listeners. openSign, if set, shows while the door is open.
/// </summary>
public class GameDoor : MonoBehaviour
{
    public delegate void DoorEvent(GameDoor door);
    public event DoorEvent DoorTaped;

    public eDoorType type = eDoorType.DoorsOfCompletion;

    [SerializeField] private GameObject openSign;

    public void Tap()
    {
        if (DoorTaped != null)
            DoorTaped(this);
    }

    public void Close()
    {
        DoorTaped = null;
    }

    void LateUpdate()
    {
        if (openSign != null && openSign.activeSelf != (DoorTaped != null))
            openSign.SetActive(DoorTaped != null);
    }
}
