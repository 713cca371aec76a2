/*
 * Emits one particle from the emitter matching an eEmitterType at a given position, reached
 * through a static instance set in Awake.
 */
using UnityEngine;

public class GameEmmiterController : MonoBehaviour
{
    public ParticleSystem[] emitters;
    public static GameEmmiterController instance;
    void Awake()
    {
        instance = this;
    }

    public void EmmitAtPosition(eEmitterType emiterType,Vector3 position)
    {
        emitters[(int)emiterType].transform.position = position;

        emitters[(int)emiterType].Emit(1);
    }
}
