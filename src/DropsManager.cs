/*
 * The first instance is kept as a static singleton, which spawns pooled gold near a given point.
 */
using UnityEngine;

public class DropsManager : MonoBehaviour {

    public GenericPool coinPools;
    public static DropsManager instance;
    
	void Start () {
        if(instance == null) {
            instance = this;
        }
    }
	
    public void SpawnGold(Vector3 Position, int Value = 1) {
        // Quantity is set on the peeked object before it is taken and enabled. Each axis is offset
        // by its own circle sample times 0.5.
        coinPools.PeekObject().GetComponent<Gold>().Quantity = Value;
        coinPools.GetObject().EnableAtPosition(Position + new Vector3((Random.insideUnitCircle.x * 0.5f), (Random.insideUnitCircle.y * 0.5f), 0.0f));
    }

}
