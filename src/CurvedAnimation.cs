using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin, gem, seed or eggnergy sprite that flies from origin to target along a curve. On arrival
/// endCall runs once and AnimationEnd is raised; after resetDelay (the trail of the particles dies
/// out) AnimationReset is raised. ParticleManager pools currency objects on AnimationEnd and
/// eggnergy objects on AnimationReset.
/// </summary>
public class CurvedAnimation : MonoBehaviour
{
    public delegate void CurvedAnimationEvent(CurvedAnimation animation);
    public event CurvedAnimationEvent AnimationEnd;
    public event CurvedAnimationEvent AnimationReset;

    public System.Action endCall;

    public Image mRenderer;

    /// <summary>
    /// One trail per rarity, common to epic; ParticleManager shows one of them.
    /// </summary>
    public GameObject[] particles = new GameObject[4];

    [SerializeField] private float duration = 0.5f;
    /// <summary>
    /// How far the middle of the curve bends sideways, as a share of the flight's length.
    /// </summary>
    [SerializeField] private float curveBend = 0.25f;
    [SerializeField] private float resetDelay = 0.3f;

    IEnumerator flightNum;

    /// <summary>
    /// From Play until AnimationReset has been raised.
    /// </summary>
    bool playing;

    public void Play(Vector3 origin, Vector3 target, Sprite sprite)
    {
        gameObject.SetActive(true);
        if (sprite != null)
            mRenderer.sprite = sprite;
        mRenderer.enabled = true;
        transform.position = origin;

        if (flightNum != null)
            StopCoroutine(flightNum);
        playing = true;
        flightNum = Fly(origin, target);
        StartCoroutine(flightNum);
    }

    /// <summary>
    /// A quadratic curve whose middle bends sideways from the straight line, to the left going up.
    /// </summary>
    IEnumerator Fly(Vector3 origin, Vector3 target)
    {
        Vector3 side = new Vector3(-(target.y - origin.y), target.x - origin.x, 0);
        Vector3 control = (origin + target) * 0.5f + side * curveBend;

        float t = 0;
        while (t < 1)
        {
            yield return new WaitForFixedUpdate();
            t = Mathf.Clamp01(t + Time.fixedDeltaTime / duration);
            float u = 1 - t;
            transform.position = origin * (u * u) + control * (2 * u * t) + target * (t * t);
        }

        mRenderer.enabled = false;

        // Cleared before the call, so a pooled object never pays a callback twice.
        System.Action call = endCall;
        endCall = null;
        if (call != null)
            call();

        if (AnimationEnd != null)
            AnimationEnd(this);

        yield return new WaitForSeconds(resetDelay);
        flightNum = null;
        RaiseReset();
    }

    void RaiseReset()
    {
        if (!playing)
            return;
        playing = false;
        if (AnimationReset != null)
            AnimationReset(this);
    }

    /// <summary>
    /// Stops a flight without its callback (the world it belonged to is gone) and hands the object
    /// back through AnimationReset. An object not playing is left alone.
    /// </summary>
    public void Interrupt()
    {
        if (!playing)
            return;

        if (flightNum != null)
            StopCoroutine(flightNum);
        flightNum = null;
        endCall = null;
        mRenderer.enabled = false;
        RaiseReset();
    }

    /// <summary>
    /// Hiding ends the animation too (its coroutine stops), so an eggnergy object still goes back
    /// to its pool.
    /// </summary>
    void OnDisable()
    {
        Interrupt();
    }
}
