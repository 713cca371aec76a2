/// <summary>
/// Index into RoomData.initializers.
/// </summary>
public enum eRoomType
{
    Normal = 0
}
