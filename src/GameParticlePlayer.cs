/*
 * Spawns its configured particle type at its own position through the shared manager instance.
 */
using UnityEngine;

public class GameParticlePlayer : MonoBehaviour
{
    public eGameParticle ParticleType;
    public void CallParticle()
    {
        GameParticleManager.instance.SpawnParticle(this.ParticleType, this.transform.position);
    }


}
