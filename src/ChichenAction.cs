using UnityEngine;

/// <summary>
/// Base of the creature's actions. Each action registers its handlers in the controller's tables
/// in Awake, so Controller is looked up on first use rather than in Start.
/// </summary>
public abstract class ChichenAction : MonoBehaviour
{
    private ChichenController _controller;

    public ChichenController Controller
    {
        get
        {
            if (_controller == null)
                _controller = GetComponent<ChichenController>();
            return _controller;
        }
    }

    /// <summary>
    /// Starts the action. Components that only react to pool events leave these empty.
    /// </summary>
    public virtual void Call()
    {
    }

    public virtual void Finish()
    {
    }

    /// <summary>
    /// Called when another action takes over while this one is current.
    /// </summary>
    public virtual void Interrupt(eChichenAction NewAction)
    {
    }
}
