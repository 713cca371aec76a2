/*
 * Each time it is enabled, mirrors the sprite horizontally with a one-in-three chance.
 */
using UnityEngine;

public class RandomFlipper : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mRenderer;

    private void OnEnable()
    {
        mRenderer.flipX = (Random.Range(-1, 2) > 0);
    }
}
