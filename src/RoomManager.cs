/*
 * Picks room prefabs from Resources without repeats: IDs 0..n-1 are drawn at random and removed,
 * and the list is refilled once it is exhausted.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RoomManager
{
    static List<int> LevelIDS = new List<int>();
    static string RoomNamePrefix = "Room_";

    static RoomData _roomToCreate;
    public static RoomData roomToCreate
    {
        get
        {
            // Every read draws a new room and uses up an ID.
            _roomToCreate = GetRandomRoom(WorldManager.currentWorldData.RoomPoolLimit);
            return _roomToCreate;
        }
    }

    public static RoomData GetRandomRoom(int maxRoomCount = 3)
    {
        if (LevelIDS.Count == 0)
            GenerateLevelIDS(maxRoomCount);

        int listIndex = Random.Range(0, LevelIDS.Count);

        int ID = LevelIDS[listIndex];

        LevelIDS.RemoveAt(listIndex);

        return Resources.Load<RoomData>("Rooms/" + RoomNamePrefix + ID);
    }

    static void GenerateLevelIDS(int maxRoomCount = 3)
    {
        for (int i = 0; i < maxRoomCount; i++)
        {
            LevelIDS.Add(i);
        }
    }
}
