// Stand-in for the Ferr2D terrain tool (Ferr2DT_PathTerrain, Ferr2DT_Material): a terrain holds its
// material and its collider; no mesh is built here.
using UnityEngine;

public class Ferr2DT_Material : ScriptableObject
{
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Ferr2DT_Material terrainMaterial;

    public void SetMaterial(Ferr2DT_Material material) { terrainMaterial = material; }

    /// <summary>Makes sure the terrain has its PolygonCollider2D; its points are the scene's.</summary>
    public void RecreateCollider2D()
    {
        if (GetComponent<PolygonCollider2D>() == null) gameObject.AddComponent<PolygonCollider2D>();
    }
}
