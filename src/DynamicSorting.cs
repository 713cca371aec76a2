/*
 * Sets the sprite's sorting order from its y position each late update, so lower objects draw in
 * front, and keeps linked renderers stacked around it.
 */
using UnityEngine;

public class DynamicSorting : MonoBehaviour {
    SpriteRenderer _renderer;

    SpriteRenderer sRenderer {
        get {
            if (_renderer == null) {
                _renderer = GetComponent<SpriteRenderer>();
            }
            return _renderer;
        }
    }

    [SerializeField] SpriteRenderer[] linkedRenderers;
    
    public bool hasLinkedRenderers = false;

    void LateUpdate() {
        // For example, y = 1.2345 gives order -1234. Nothing changes unless the order differs.
        if (sRenderer.sortingOrder != -(int)(transform.position.y * 1000)) {
            sRenderer.sortingOrder = -(int)(transform.position.y * 1000);


            if (hasLinkedRenderers) {
                for (int i = 0; i < linkedRenderers.Length; i++) {
                    // Index 0 gets order minus one, index 1 the same order, and index 2 order plus
                    // one.
                    linkedRenderers[i].sortingOrder = sRenderer.sortingOrder - (1 - i); 
                }
            }
        }
    }
}
