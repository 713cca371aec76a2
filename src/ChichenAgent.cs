/*
 * Moves a chichen along a straight line from its position to a target, advancing a 0 to 1 fraction
 * each physics step and raising DestinationReached once that fraction passes 1. StartNewNode picks
 * a target inside a random square of plus or minus radius around a node. ForcePath heads straight
 * for a transform's position at speed 0.1. Every new path turns the sprite toward the target and
 * raises AgentSwapFacing. Walking stays true after arrival, so DestinationReached keeps firing
 * each step until a new path resets the fraction or StopPath halts it.
 */
using System;
using UnityEngine;


public class ChichenAgent : MonoBehaviour
{

	public delegate void ScaleEvents(bool fliped);
	public event ScaleEvents AgentSwapFacing;
	public delegate void AgentEvent(ChichenAgent caller);
    public event AgentEvent DestinationReached;
    public event AgentEvent DestinationError;

	public SpriteRenderer chichenRenderer;

    public Transform currentNode;
    public Vector3 target;
	public Vector3 startPosition;
	/// <summary>
	/// Fraction of the current leg covered, starting at 0; arrival is signalled once it exceeds 1.
	/// </summary>
	float pathInterpolation;
    public AnimationCurve walkCurve;

    public float speed = 1;
    /// <summary>
    /// Half-width of the random square around the node in which the target is picked.
    /// </summary>
    float radius = 1;

    bool Walking = true;

    void Awake()
    {
    }

	public void StartNewNode(Transform targetNode, float Radius = 1.5f, float Speed = 1)
    {
        currentNode = targetNode;
        radius = Radius;
        StartNewPath();
    }

	public void ForcePath(Transform Target)
	{
		target = Target.position;
		startPosition = transform.position;

		Walking = true;
		pathInterpolation = 0;

		speed = 0.1f;
		UpdateScale ();
	}

    void FixedUpdate()
    {
        if (Walking)
        {
            Walk();
        }
    }

	void UpdateScale()
	{
		if (startPosition != target) 
		{
			// flipX is set when the target lies to the right of the start or at the same x.
			chichenRenderer.flipX = startPosition.x > target.x ? false : true;
			if (AgentSwapFacing != null) {
				AgentSwapFacing (chichenRenderer.flipX);
			}
		}
	}

    void Walk()
    {
		if (pathInterpolation <= 1) 
		{
			transform.position = Vector3.Lerp (startPosition, target, pathInterpolation);
			float Distance = Vector3.Distance (startPosition, target);
            // Dividing by distance keeps ground speed steady. For example, a 2-unit leg at speed 1
            // with curve value 1 adds 0.1 per step, which is 0.2 units per step.
            pathInterpolation += (0.2f / Distance) * speed * walkCurve.Evaluate(pathInterpolation);
		}
        else
        {
            OnDestinationReached();
        }
    }

    public void StartNewPath()
    {
        if (currentNode != null)
        {
            // z is forced to 0 whatever the node's depth.
            target = new Vector3(currentNode.position.x + UnityEngine.Random.Range(-radius, radius), currentNode.position.y + UnityEngine.Random.Range(-radius, radius), 0);
            startPosition = transform.position;
            Walking = true;
            pathInterpolation = 0;
			UpdateScale ();
        }
    }

    public void StopPath()
    {
        Walking = false;
    }

    void MoveToTarget(Vector3 target)
    {
    }

    void OnDestinationReached()
    {
        if (DestinationReached != null)
        {
            DestinationReached(this);
        }
    }

	void OnDestinationInvalid()
    {
        if(DestinationError != null)
        {
            DestinationError(this);
        }
    }
}
