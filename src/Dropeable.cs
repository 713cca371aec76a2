/*
 * Base for tappable, droppable sprite objects that carry a quantity.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))] 
public abstract class Dropeable : MonoBehaviour {

    public int Quantity = 1;
    public abstract void OnTap();
    public abstract void OnDrop();
}
