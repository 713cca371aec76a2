/*
 * Keeps a running total for each eGameCount in a serialized array indexed by the enum's integer
 * value. It also collects the unique ids of chichens reported by the ChichenLog unlock event,
 * which it subscribes to in Awake and leaves in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Google2u;
[System.Serializable]
public class CountSlot
{
    public int Count = 0;
    public CountSlot()
    {

    }
    public void Reset()
    {
        this.Count = 0;
    }
}
public class GameCounter : MonoBehaviour
{
    public CountSlot[] counts;
    public List<int> ChichensUnlocked = new List<int>();
    public GameCounter()
    {

    }

    public void AddToCount(int Value,eGameCount countType)
    {
        // The counts array needs an entry for every eGameCount value used, or indexing throws.
        counts[(int)countType].Count+=Value;
    }

    public int GetCount(eGameCount countType)
    {
        return counts[(int)countType].Count;
    }

    void ResetAllCounts()
    {
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i].Reset();
        }
        ChichensUnlocked.Clear();
    }

    void Awake()
    {
        // The handler is removed in OnDestroy, so the event lets this object go.
        ChichenLog.NewChichenUnlocked += NewChichenUnlocked;
    }

    void OnDestroy()
    {
        ChichenLog.NewChichenUnlocked -= NewChichenUnlocked;
    }

    void CallChichenCount()
    {
        AddToCount(1, eGameCount.chichenTap);
    }

    void CallGoldCount(int Value)
    {
        AddToCount(Value, eGameCount.goldFound);
    }

    void NewChichenUnlocked(ChichenRawData data)
    {
        // There is no duplicate check, so an id reported twice is stored twice.
        ChichensUnlocked.Add(data.UniqueId);
    }
}
