/*
 * Room initializer that only activates itself, spawning nothing and raising no event.
 */
using UnityEngine;

public class RoomInitBoss : RoomInitBase
{
    public override void InitRoom(RoomData caller)
    {
        gameObject.SetActive(true);
    }
}
