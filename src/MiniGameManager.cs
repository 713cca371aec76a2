using UnityEngine;

/// <summary>
/// The mini-game run. A run starts behind the curtain: the garden is hidden and a room
/// (RoomManager.roomToCreate) is built under roomNode. Each tap on a room chichen takes
/// UserStats.strenght off its hp; at 0 it dies (ChichenController.ChichenKilled drops its gold and
/// RoomData takes it off the room). A cleared room opens one door: a completion door leads to the
/// next room, a world door ends the run and brings the garden back.
/// </summary>
public class MiniGameManager : MonoBehaviour
{
    public static MiniGameManager instance;

    /// <summary>
    /// True from the curtain's middle at the start of a run until the garden is back.
    /// </summary>
    public static bool OnMiniGame = false;

    [SerializeField] private Transform roomNode;

    /// <summary>
    /// Coins a room chichen drops when it dies.
    /// </summary>
    [SerializeField] private int chichenDropValue = 2;

    /// <summary>
    /// Garden controls that have no place in a room (world arrows, feeding...), hidden during a run.
    /// </summary>
    [SerializeField] private GameObject[] gardenOnlyObjects = new GameObject[0];

    RoomData currentRoom;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The run button of the garden's menu.
    /// </summary>
    public void StartRun()
    {
        if (OnMiniGame || TutorialManager.onTutorial)
            return;

        UIIntersitialGroup.instance.RunRightAnimation(BeginRun);
    }

    void BeginRun()
    {
        OnMiniGame = true;
        Garden.CallForceDespawnObjects();
        Garden.instance.DespawnChichens();
        Garden.instance.SettingNode.gameObject.SetActive(false);
        ShowGardenObjects(false);
        BuildRoom();
    }

    /// <summary>
    /// roomToCreate draws a new room on every read, so it is read once.
    /// </summary>
    void BuildRoom()
    {
        RoomData roomPrefab = RoomManager.roomToCreate;
        if (roomPrefab == null)
        {
            Debug.LogError("MiniGame: no room prefab under Rooms/");
            FinishRun();
            return;
        }

        currentRoom = Instantiate(roomPrefab, roomNode);
        currentRoom.DoorSelected += NextRoom;
        currentRoom.WorldDoorSelected += EndRun;
        currentRoom.InitRoom();

        foreach (ChichenController chichen in currentRoom.spawnedChichens.Values)
        {
            chichen.DropValue = chichenDropValue;
            chichen.Tapped += ChichenTapped;
        }
    }

    /// <summary>
    /// Marks the tap as a hit, so PlayerGameInput runs its tap feedback.
    /// </summary>
    void ChichenTapped(ChichenController chichen)
    {
        PlayerGameInput.ChichenTaped = true;
        chichen.stats.hp -= UserStats.strenght;

        if (chichen.stats.hp <= 0)
        {
            chichen.Tapped -= ChichenTapped;
            chichen.ChichenKilled();
        }
    }

    void NextRoom()
    {
        UIIntersitialGroup.instance.RunRightAnimation(SwapRoom);
    }

    void SwapRoom()
    {
        ClearRoom();
        BuildRoom();
    }

    void EndRun()
    {
        UIIntersitialGroup.instance.RunRightAnimation(FinishRun);
    }

    void FinishRun()
    {
        ClearRoom();
        OnMiniGame = false;
        Garden.instance.SettingNode.gameObject.SetActive(true);
        ShowGardenObjects(true);
        Garden.instance.LoadChichenGarden(WorldManager.currentWorld);
    }

    void ShowGardenObjects(bool show)
    {
        for (int i = 0; i < gardenOnlyObjects.Length; i++)
        {
            gardenOnlyObjects[i].SetActive(show);
        }
    }

    /// <summary>
    /// Chichens still alive go back to the pool without their hit handler, and the drops left
    /// behind go with the room.
    /// </summary>
    void ClearRoom()
    {
        if (currentRoom == null)
            return;

        foreach (ChichenController chichen in currentRoom.spawnedChichens.Values)
        {
            chichen.Tapped -= ChichenTapped;
        }
        currentRoom.ForceRemoveChichens();
        currentRoom.DoorSelected -= NextRoom;
        currentRoom.WorldDoorSelected -= EndRun;
        Destroy(currentRoom.gameObject);
        currentRoom = null;

        Garden.CallForceDespawnObjects();
    }
}
