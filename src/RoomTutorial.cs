using System;
using UnityEngine;

/// <summary>
/// Tutorial room whose chichens use fixed basic data and drop a set value.
/// </summary>
public class RoomTutorial : RoomData
{
    public void ContinueTutorial()
    {
        TutorialManager.instance.EggBreakContinueTutorial();
    }

    public void ForceSpawnChichen(Action<ChichenController> ChichenCreatedCall, int index = 0)
    {
        // get news spawner object from chichens pool
        ChichenController temp = ChichenPool.GetChichenObject();

        temp.InjectSpriterData(WorldManager.currentWorldData.getBasicChichenData(index), spawnedChichens.Count);

        // put it on board
        temp.transform.position = GetRandomTransform(chichenSpawners).position;

        // select a random node for chichens to walk
        temp.targetNode = GetRandomTransform(targetNodes);

        temp.Killed += RemoveChichen;

        temp.DropValue = 2;

        spawnedChichens.Add(temp.GetInstanceID(), temp);

        // Invoked only after the chichen is registered, so the callback sees it in
        // spawnedChichens.
        if (ChichenCreatedCall != null)
            ChichenCreatedCall(temp);
    }

}
