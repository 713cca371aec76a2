/*
 * Pools particle GameObjects per eGameParticle type. Awake pre-instantiates three of each from
 * particlePrefabs. SpawnParticle takes one from that type's queue, moves it and activates it, and
 * ReturnParticle deactivates it and queues it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameParticleManager : MonoBehaviour
{
    public GameObject[] particlePrefabs;
    public static GameParticleManager instance;

    Dictionary<eGameParticle, Queue<GameObject>> pools = new Dictionary<eGameParticle, Queue<GameObject>>();

    void Awake()
    {
        InitParticles();
        instance = this;
    }

    void InitParticles(int StartCount = 3)
    {
        // particlePrefabs must follow the enum's order, because the loop index serves as both the
        // enum value and the prefab index.
        for (int i = 0; i < System.Enum.GetNames(typeof(eGameParticle)).Length; i++)
        {
            pools.Add((eGameParticle)i, new Queue<GameObject>());
            for (int j = 0; j < StartCount; j++)
            {
                pools[(eGameParticle)i].Enqueue(Instantiate(particlePrefabs[i],this.transform));
            }
        }
    }

    void CreateParticleOfType(eGameParticle type)
    {
        pools[type].Enqueue(Instantiate(particlePrefabs[(int)type], this.transform));
    }

    bool IsPoolEmpty(eGameParticle type)
    {
        return pools[type].Count == 0;
    }

    public void SpawnParticle(eGameParticle type,Vector3 position)
    {
        // For example, after three spawns with no returns the queue is empty, so the fourth spawn
        // instantiates one more object and the pool grows.
        if (IsPoolEmpty(type))
        {
            CreateParticleOfType(type);
        }
        pools[type].Peek().transform.position = position;
        pools[type].Dequeue().SetActive(true);
    }

    public void ReturnParticle(GameObject particle,eGameParticle type)
    {
        particle.SetActive(false);
        // The caller must pass the type the particle was spawned as, or it ends up in another
        // type's queue.
        pools[type].Enqueue(particle);
    }

}
