/*
 * Base for UI panels: showing and hiding toggle the GameObject, and ReDraw does nothing unless
 * overridden.
 */
using UnityEngine;

public class UIGroup : MonoBehaviour
{
   
    public virtual void DisableGroup()
    {
        gameObject.SetActive(false);
    }


    public virtual void EnableGroup()
    {
        gameObject.SetActive(true);


    }

    public virtual void ReDraw()
    {

    }



}
