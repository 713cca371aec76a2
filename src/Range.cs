/*
 * A serializable integer range; GetRandomInRange returns a value from min inclusive up to max
 * exclusive.
 */
using UnityEngine;

[System.Serializable]
public class Range
{
    [SerializeField]
    public int min, max;

    public int GetRandomInRange()
    {
        return Random.Range(min, max);
    }
}
