/*
 * In Awake, spawns the prefab as a child with SpawnChance-in-10 odds (4 gives 40%).
 */
using UnityEngine;

public class PrefabSpawner : MonoBehaviour {

    public GameObject prefab;
    public int SpawnChance = 4;

    private void Awake()
    {
        if(Random.Range(0,10)< SpawnChance)
        {
            Instantiate(prefab, transform.position, Quaternion.identity, transform);
        }
    }
}
