/*
 * Keeps a global pool of chichen instances on a stack, plus a map from each instance's 2D collider
 * back to its controller so that taps on a collider reach the right chichen. Instances are made
 * from a prefab loaded lazily from Resources, parented under the garden and reused:
 * GetChichenObject hands one out and ReturnChichen deactivates it and puts it back on the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ChichenPool
{

    public delegate void ChichenPoolEvent();

    public static ChichenPoolEvent ReturnChichenCall;

    public static Stack<ChichenController> chichens = new Stack<ChichenController>();
    public static Dictionary<Collider2D, ChichenController> chichenColliders = new Dictionary<Collider2D, ChichenController>();
    public static ChichenController _chichenPrefab;
    public static ChichenController chichenPrefab
    {
        get
        {
            if (_chichenPrefab == null)
                _chichenPrefab = Resources.LoadAll<ChichenController>("Prefabs")[0];
            return _chichenPrefab;
        }
    }

    public static void ForceChichensDespawn()
    {
        if (ReturnChichenCall != null)
            ReturnChichenCall();
    }

    public static void ReturnChichen(ChichenController returnObject)
    {
        returnObject.gameObject.SetActive(false);

        // Contains keeps a chichen that is returned twice from sitting on the stack twice.
        if (!chichens.Contains(returnObject))
            chichens.Push(returnObject);
    }

    public static void PremakeChichens()
    {
        ChichenController temp = Object.Instantiate(chichenPrefab);

        temp.transform.SetParent(Garden.instance.transform);

        chichens.Push(temp);
        // Registering the collider here lets CallChichenInteraction find this instance later, and
        // the entry stays while the chichen is lent out.
        chichenColliders.Add(temp.GetComponent<Collider2D>(), temp);
    }

    public static ChichenController GetChichenObject()
    {
        if (chichens.Count == 0)
        {
            ChichenController temp = Object.Instantiate(chichenPrefab);

            temp.transform.SetParent(Garden.instance.transform);

            chichens.Push(temp);
            chichenColliders.Add(temp.GetComponent<Collider2D>(), temp);
        }
        // Unity's overloaded equality treats destroyed objects as null, so entries destroyed since
        // they were pooled are discarded before one is handed out.
        while (chichens.Peek() == null)
            chichens.Pop();

        return chichens.Pop();
    }

    public static void CallChichenInteraction(Collider2D chichen)
    {
        // A collider that this pool never registered raises KeyNotFoundException.
        chichenColliders[chichen].Tap();
    }


}
