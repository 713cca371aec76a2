/// <summary>
/// A completion door raises RoomData.DoorSelected; a world door raises RoomData.WorldDoorSelected.
/// </summary>
public enum eDoorType
{
    DoorsOfCompletion = 0,
    DoorsOfWorld = 1
}
