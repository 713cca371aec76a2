/*
 * An empty component with no fields or methods.
 */
using UnityEngine;
using DG.Tweening;
using Google2u;

public class UIMap : MonoBehaviour {



}
