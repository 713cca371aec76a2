/*
 * Sets up and runs one room. InitRoom skins the terrain, floor and decal from the current world
 * data, lets the initializer for the room type spawn chichens, and closes the doors. Spawned
 * chichens are tracked by instance ID and removed as each is killed. When none remain,
 * roomFinished fires once and opens one random door. Tapping that door raises DoorSelected or
 * WorldDoorSelected, depending on the door type, and closes the doors again.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomData : MonoBehaviour
{
    public delegate void RoomDelegate();
    public delegate void RoomDoorDelegate();
    public delegate void RoomDoorDelegateCaller();

    bool isRoomFinished = false;

    public event RoomDelegate roomFinished;

    [SerializeField]
    public SpriteRenderer FloorRenderer;

    [SerializeField]
    public Material DecalMaterial;

    Transform[] _targetNodes;

    [HideInInspector]
    public Transform[] targetNodes
    {
        get
        {
            if (_targetNodes == null)
                _targetNodes = targetsParent.GetComponentsInChildren<Transform>(true);
            return _targetNodes;
        }
    }

    [SerializeField]
    public Transform targetsParent;

    public GameObject Breakables;

    Transform[] _chichenSpawners;

    [SerializeField]
    public Transform chichenSpawnersParent;

    [HideInInspector]
    public Transform[] chichenSpawners
    {
        get
        {
            if (_chichenSpawners == null)
                _chichenSpawners = chichenSpawnersParent.GetComponentsInChildren<Transform>(true);
            return _chichenSpawners;
        }
    }

    [SerializeField]
    public Ferr2DT_PathTerrain terrain;

    [SerializeField]
    public int MaxChichenSpawn = 10;

    [SerializeField]
    public PolygonCollider2D mapArea
    {
        get
        {
            // The collider is rebuilt from the terrain path on every read until hasCollider is
            // set.
            if (!hasCollider)
            {
                terrain.RecreateCollider2D();
            }

            return terrain.GetComponent<PolygonCollider2D>();
        }
    }

    [SerializeField]
    public RoomInitBase[] initializers;

    public Transform doorsNode;
    GameDoor[] _doors;

    int BonusCoins;

    public GameDoor[] Doors
    {
        get
        {
            // The query runs again while the array is empty, so doors added under doorsNode later
            // are picked up.
            if (_doors == null || _doors.Length == 0)
            {
                _doors = doorsNode.GetComponentsInChildren<GameDoor>(true);
            }

            return _doors;
        }
    }

    public bool hasCollider = false;

    public Dictionary<int, ChichenController> spawnedChichens = new Dictionary<int, ChichenController>();

    public event RoomDoorDelegateCaller DoorSelected;
    public event RoomDoorDelegateCaller WorldDoorSelected;

    static string roomDebugLine = string.Empty;

    public void InitRoom(eRoomType type = eRoomType.Normal)
    {
        terrain.SetMaterial(WorldManager.currentWorldData.terrainMaterial);

        FloorRenderer.sprite = WorldManager.currentWorldData.FloorSprite;

        DecalMaterial.mainTexture = WorldManager.currentWorldData.Decal;

        // initializers is indexed by the room type value, and a null slot falls back to the Normal
        // initializer.
        if (initializers[(int)type] != null)
            initializers[(int)type].InitRoom(this);
        else
            initializers[(int)eRoomType.Normal].InitRoom(this);

        CloseDoors();

        roomFinished += OpenDoors;

        // Breakables appear only once the PlayerPrefs key has been stored.
        Breakables.SetActive(PlayerPrefs.HasKey("TUTORIAL_GAMEPATH"));
    }

    public void SpawnBonusCoins(Transform caller)
    {
        if (BonusCoins > 0)
        {
            // One fifth of the remaining bonus, rounded up, is split over one to three drops, each
            // also rounded up: 50 gives 10, three drops give 4 each for 12 spawned, and 40
            // remains.
            var totalBonusCoins = Mathf.CeilToInt(BonusCoins * 0.2f);

            int dropCount = Random.Range(1, 4);
            for (int i = 0; i < dropCount; i++)
            {
                DropsManager.instance.SpawnGold(caller.position, Mathf.CeilToInt((float)totalBonusCoins / dropCount));
            }
            BonusCoins -= totalBonusCoins;
        }
        else
        {
            DropsManager.instance.SpawnGold(caller.position, 1);
        }
    }

    public void SpawnChichen()
    {
        // get news spawner object from chichens pool
        ChichenController temp = ChichenPool.GetChichenObject();

        // select a random node for chichens to walk
        temp.targetNode = GetRandomTransform(targetNodes);

        // prepare some sprites for him
        temp.InjectSpriterData(WorldManager.currentWorldData.getRandomChichenData(), spawnedChichens.Count);

        // put it on board
        temp.transform.position = GetRandomTransform(chichenSpawners).position
          + new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), 0);

        // Killed drives cleanup: RemoveChichen unsubscribes, drops the entry, returns the chichen
        // to the pool and checks whether the room is empty.
        temp.Killed += RemoveChichen;

        // Dictionary.Add throws if the same instance is already tracked.
        spawnedChichens.Add(temp.GetInstanceID(), temp);

    }

    public void ForceChichenInjection(ChichenController spawnedChichen, ChichenRawData data, int HP)
    {
        //specific chichen to walk
        spawnedChichen.targetNode = GetRandomTransform(targetNodes);

        // prepare some sprites for him
        spawnedChichen.InjectSpriterData(data, spawnedChichens.Count);

        // put it on board
        spawnedChichen.transform.position = GetRandomTransform(chichenSpawners).position;

        // Overrides the HP set up by the injection.
        spawnedChichen.stats.hp = HP;

        // ForceRemoveChichen only stops tracking the chichen; it does not unsubscribe it or return
        // it to the pool.
        spawnedChichen.Killed += ForceRemoveChichen;

        spawnedChichens.Add(spawnedChichen.GetInstanceID(), spawnedChichen);
    }

    public void RemoveChichen(ChichenController chichen)
    {
        chichen.Killed -= RemoveChichen;
        spawnedChichens.Remove(chichen.GetInstanceID());
        ChichenPool.ReturnChichen(chichen);

        CheckRoomStatus();
    }

    public void ForceRemoveChichen(ChichenController chichen)
    {
        spawnedChichens.Remove(chichen.GetInstanceID());

        CheckRoomStatus();
    }

    public void ForceRemoveChichens()
    {
        foreach (var chichen in spawnedChichens)
        {
            // The map itself is left as is, so this does not trigger CheckRoomStatus.
            chichen.Value.Killed -= RemoveChichen;
            ChichenPool.ReturnChichen(chichen.Value);
        }
    }

    void CheckRoomStatus()
    {
        if (spawnedChichens.Count == 0 && !isRoomFinished)
        {
            // The flag is set before invoking, and nothing shown clears it, so roomFinished fires
            // at most once per room.
            isRoomFinished = true;
            Debug.Log("RoomEmpty");

            if (roomFinished != null)
                roomFinished();
        }
    }

    public void OpenDoors()
    {
        // Only one randomly chosen door is wired to AnswerDoor.
        int doorIndex = Random.Range(0, Doors.Length);

        Doors[doorIndex].DoorTaped += AnswerDoor;

        // Sends input to the chosen door's position through PlayerGameInput.
        PlayerGameInput.instance.ForceInteractablesInput(Doors[doorIndex].transform.position);
    }

    public void CloseDoors()
    {
        for (int i = 0; i < Doors.Length; i++)
        {
            Doors[i].Close();
        }
    }

    public void DisableDoors()
    {
        for (int i = 0; i < Doors.Length; i++)
        {
            Doors[i].Close();
        }
    }

    public void AnswerDoor(GameDoor doorKnocking)
    {
        if (doorKnocking.type == eDoorType.DoorsOfCompletion)
        {
            if (DoorSelected != null)
                DoorSelected();
        }
        else
        {
            if (WorldDoorSelected != null)
                WorldDoorSelected();
        }

        DisableDoors();
    }

    public Transform GetRandomNode()
    {
        return GetRandomTransform(chichenSpawners);
    }

    public Transform GetRandomTransform(Transform[] list)
    {
        // With an empty array, Range(0, 0) returns 0 and the index throws.
        return list[UnityEngine.Random.Range(0, list.Length)];
    }
    
}
