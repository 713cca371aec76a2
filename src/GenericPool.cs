/*
 * Pools PoolObject instances on a stack in a component. New instances are made from _ObjectPrefab
 * on demand and tagged with this pool, so that PoolObject.ReturnObject can push them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericPool : MonoBehaviour
{
    public Stack<PoolObject> poolStack = new Stack<PoolObject>();

    public PoolObject _ObjectPrefab;

    public string name = string.Empty;

    public void ReturnObject(PoolObject returnObject)
    {
        if (!poolStack.Contains(returnObject))
            poolStack.Push(returnObject);
    }

    public PoolObject CreateNewPoolObject()
    {
        PoolObject temp = Object.Instantiate(_ObjectPrefab);

        // PoolObject.ReturnObject relies on this back-reference to find its pool.
        temp.parentPool = this;

        return temp;
    }

    public PoolObject GetObject()
    {
        if (poolStack.Count == 0)
            poolStack.Push(CreateNewPoolObject());

        return poolStack.Pop();
    }

    public PoolObject PeekObject()
    {
        // Unlike GetObject, this leaves the object on the stack, so the next GetObject returns the
        // same one.
        if (poolStack.Count == 0)
            poolStack.Push(CreateNewPoolObject());

        return poolStack.Peek();
    }
    
}
