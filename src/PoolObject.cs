/*
 * Returns itself to its owning GenericPool and deactivates when done, and is moved and then
 * activated when it is reused.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    public GenericPool parentPool;
    
    public void ReturnObject()
    {
        parentPool.ReturnObject(this);
        gameObject.SetActive(false);
    }

    public void EnableAtPosition(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }
}
