using UnityEngine;

/// <summary>
/// Health of a creature. The controller refills it on every injection; rooms set their own value.
/// </summary>
public class ChichenStats : MonoBehaviour
{
    public int hp;

    public bool isDead
    {
        get
        {
            return hp <= 0;
        }
    }
}
