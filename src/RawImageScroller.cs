/*
 * Has empty Start and Update methods, so it does nothing at run time.
 */
using UnityEngine;
using DG.Tweening;
using Google2u;

public class RawImageScroller : MonoBehaviour
{
	void Start ()
    {

    }
    private void Update()
    {
        
    }
}
