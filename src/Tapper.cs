using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Makes a world object tappable: its collider sits on PlayerGameInput's interactable mask, and a
/// tap runs onTap, which the scene wires to the object's own handler (Gold.OnTap, GameEgg.OnTap,
/// AdFly.OnTap, AddCurrency.OnTap...).
/// </summary>
public class Tapper : MonoBehaviour
{
    public UnityEvent onTap = new UnityEvent();

    public void CallOnTap()
    {
        if (onTap != null)
            onTap.Invoke();
    }
}
