/*
 * UI helper that toggles objects passed in, asks the HyperCrossActions instance to show the promo
 * banners, and hides one configured object when Escape is pressed.
 */
using UnityEngine;

public class HideShowGO : MonoBehaviour {

    public GameObject goToHideOnEscape;
	public void HideGameObject(GameObject go)
    {
        go.SetActive(false);
    }

    public void ShowGameObject(GameObject go)
    {
        go.SetActive(true);
    }

    public void ShowCrossPromo()
    {
        HyperCrossActions.instance.ShowCrossPromo();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // activeSelf checks only this object's own flag, not whether its parents are active.
            if (gameObject.activeSelf)
            {
                if (goToHideOnEscape != null)
                {
                    goToHideOnEscape.SetActive(false);
                }
            }
        }
    }
}
