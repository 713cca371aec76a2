/*
 * Each time the object is enabled, every listed object is hidden. After Delay seconds they are
 * shown again one by one, 0.1 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectDelayer : MonoBehaviour {

    IEnumerator Delayer;
    public GameObject[] DisableObjects;
    public float Delay = 1;

    void OnEnable()
    {
        // A routine left from an earlier enable is stopped, so the sequence restarts from the hide
        // step.
        if (Delayer != null)
        {
            StopCoroutine(Delayer);
        }

        Delayer = DelayerRoutine();

        StartCoroutine(Delayer);
    }

    IEnumerator DelayerRoutine()
    {
        for (int d = 0; d < DisableObjects.Length; d++)
        {
            DisableObjects[d].SetActive(false);
        }

        yield return new WaitForSeconds(Delay);

        for (int i = 0; i < DisableObjects.Length; i++)
        {
            DisableObjects[i].SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        Delayer = null;
    }
}
