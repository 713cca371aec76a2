using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A panel the back button closes: each time it shows it goes on top of
/// AndroidBackButtonState.elementStack, and the back button runs CallEvents on the topmost one
/// still shown.
/// </summary>
public class AndroidBackButtonHideElement : MonoBehaviour
{
    /// <summary>
    /// Extra work on back (e.g. a UIGroup's DisableGroup); the panel hides itself unless
    /// hideOnBack is off.
    /// </summary>
    public UnityEvent backEvents = new UnityEvent();
    public bool hideOnBack = true;

    void OnEnable()
    {
        AndroidBackButtonState.elementStack.Push(this);
    }

    public void CallEvents()
    {
        if (backEvents != null)
            backEvents.Invoke();

        if (hideOnBack)
            gameObject.SetActive(false);
    }
}
