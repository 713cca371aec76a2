/// <summary>
/// Index into GameParticleManager.particlePrefabs: one prefab per value.
/// </summary>
public enum eGameParticle
{
    Pop = 0
}
