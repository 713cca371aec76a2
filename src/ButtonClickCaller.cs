/*
 * Fires the button's onClick listeners from code, checking only the button object's own active
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickCaller : MonoBehaviour
{

    public Button button;

    public void CallButton()
    {
        if (button.gameObject.activeSelf)
        {
            button.onClick.Invoke();
        }
    }

}
