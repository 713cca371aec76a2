using UnityEngine;

/// <summary>
/// This component has no behaviour; both methods are empty.
/// </summary>
public class ChichelogUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
