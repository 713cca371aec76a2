using UnityEngine;

public class FixMaterialSort : MonoBehaviour
{
    public Renderer mRenderer;
    // Start is called before the first frame update
    void Start()
    {
        // The layer named "BG" must exist in the project's sorting layers.
        mRenderer.sortingLayerName = "BG";
    }

}
