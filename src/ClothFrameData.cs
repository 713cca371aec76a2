using UnityEngine;

/// <summary>
/// Hat placement for one sprite frame of a creature, relative to the body. ChichenClothComponent
/// mirrors it when the creature faces the other way.
/// </summary>
[System.Serializable]
public class ClothFrameData
{
    public Vector3 localPosition;
    /// <summary>
    /// Euler angles.
    /// </summary>
    public Vector3 localRotation;
    public Vector3 localScale = Vector3.one;
}
