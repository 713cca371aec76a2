/*
 * Default room initializer: spawns one chichen, capped by the room's MaxChichenSpawn, then
 * activates itself and raises roomInitCall.
 */
using UnityEngine;

public class RoomInitBase : MonoBehaviour {

    public UnityEngine.Events.UnityEvent roomInitCall;

    public virtual void InitRoom(RoomData caller)
    {
        int chichenCount = 1;
        // A MaxChichenSpawn of 0 or less spawns no chichens.
        if (chichenCount > caller.MaxChichenSpawn)
            chichenCount = caller.MaxChichenSpawn;

        for (int i = 0; i < chichenCount; i++)
        {
            caller.SpawnChichen();
        }

        gameObject.SetActive(true);

        if (roomInitCall != null)
            roomInitCall.Invoke();
    }
}
