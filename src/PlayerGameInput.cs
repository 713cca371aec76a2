/*
 * Turns each new touch into a world-space tap, unless the touch is over UI or a world is loading.
 * A door under the tap takes priority and ends the handling. Otherwise up to TapLimit chichens
 * within Radius go to ChichenPool, and every interactable within Radius gets its tap. If the
 * static ChichenTaped flag was set during that tap, a camera shake and zoom tween play. The flag
 * is cleared before and after each tap, so it only reflects the current one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Google2u;
using DoozyUI;
using HutongGames.PlayMaker;

public class PlayerGameInput : MonoBehaviour
{
    [SerializeField] LayerMask chichenLayer;
    [SerializeField] LayerMask interactableMask;
    [SerializeField] LayerMask doorMask;
    Collider2D[] chichenTapList;
    Collider2D[] interactableTapList;

    [SerializeField] GameZoomTweener zoomTwener;

    float Radius = 0.2f;
    int TapLimit = 3;

    public static PlayerGameInput instance;

    public static bool ChichenTaped=false;

    private void Awake()
    {
        // This caps the frame rate for the whole application, not just this component.
        Application.targetFrameRate = 30;
        instance = this; 
    }
    
    public void UserTap(Vector3 TouchPosition)
    {
        CheckChichenTap(TouchPosition);
        // Clearing the flag again keeps it from carrying over to the next tap or to other readers.
        ChichenTaped = false;
    }

    private void CheckChichenTap(Vector3 TouchPosition)
    {

        // Doors are hit-tested with a radius of 0.1, tighter than the 0.2 used for chichens and
        // interactables.
        Collider2D door = Physics2D.OverlapCircle(TouchPosition, 0.1f, doorMask);
        if (door != null)
        {
            door.GetComponent<GameDoor>().Tap();
            return;
        }

            chichenTapList = Physics2D.OverlapCircleAll(TouchPosition, Radius, chichenLayer);
        ChichenTaped = false;

        if (chichenTapList.Length>0)
        {
            for (int i = 0; i < chichenTapList.Length; i++)
            {
                // Only the first three colliders, in the order the query returns them, get an
                // interaction.
                if (i < TapLimit)
                {
                    ChichenPool.CallChichenInteraction(chichenTapList[i]);
                }
                else
                {
                    break;
                }
            }
        }

        // Interactables are checked at the tapped spot too.
        CheckInteratableList(TouchPosition);


        if (ChichenTaped)
        {
            TapSpriter.staminaHit = true;
            RunTapedFeedback();
        }
    }

    private void CheckInteratableList(Vector3 TouchPosition)
    {

        interactableTapList = Physics2D.OverlapCircleAll(TouchPosition, Radius, interactableMask);
        for (int l = 0; l < interactableTapList.Length; l++)
        {
            interactableTapList[l].GetComponent<Tapper>().CallOnTap();
        }
        
    }

    /// <summary>
    /// Runs the same interactable query as a touch, but for a given position and without the door
    /// or chichen checks.
    /// </summary>
    public void ForceInteractablesInput(Vector3 position)
    {

        interactableTapList = Physics2D.OverlapCircleAll(position, Radius, interactableMask);
        for (int l = 0; l < interactableTapList.Length; l++)
        {
            interactableTapList[l].GetComponent<Tapper>().CallOnTap();
        }
    }

    public void RunTapedFeedback()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake();
        zoomTwener.PlayTween();
    }

    void Update()
    {
        // Without a main camera, touches can't be converted to world space, so all of them are
        // ignored.
        if (Camera.main==null)
        {
            return;
        }

        for (int i = 0; i < Input.touchCount; ++i)
        {
            // The UI check is done for each finger, so one touch on a button doesn't block a
            // second touch in the world.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId) || UIIntersitialGroup.LoadingWorld)
            {
                continue;
            }

            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                UserTap(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position));
            }
        }


    }

}
