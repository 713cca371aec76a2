using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Google2u;

public class UIMapPath : MonoBehaviour
{
    private MapNode[] _nodes;

    /// <summary>
    /// MapNode components are collected from this object and its children on first read and cached.
    /// Nodes added later aren't picked up.
    /// </summary>
    public MapNode[] nodes
    {
        get
        {
            if (_nodes == null)
                _nodes = gameObject.GetComponentsInChildren<MapNode>();
            return _nodes;
        }
    }

    public Image NextWorldBadge;
    public Image BoardBadge;
}
