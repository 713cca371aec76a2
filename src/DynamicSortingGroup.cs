/*
 * Each frame sets sorting order to minus y times 1000, so y 1.25 gives -1250 and lower objects
 * draw in front.
 */
using UnityEngine;

using UnityEngine.Rendering;

public class DynamicSortingGroup : MonoBehaviour {

    private SortingGroup _group;

    private SortingGroup sortingGroup { get { return _group == null ? _group = GetComponent<SortingGroup>() : _group; } }

    void LateUpdate()
    {

        if (sortingGroup.sortingOrder != -(int)(transform.position.y * 1000))
        {
            sortingGroup.sortingOrder = -(int)(transform.position.y * 1000);
        }
    }

}
