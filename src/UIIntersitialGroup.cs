/*
 * Plays a curtain wipe across the screen and runs a callback halfway through. Each Run method sets
 * the mask direction through its x scale, stores any target world, side or response, and starts
 * TriggerTransition with a midpoint callback that loads through WorldSelector. TransitionNum holds
 * the running coroutine and acts as a lock: while it is set, every Run call is ignored, and only
 * the end of the wipe clears it. The static LoadingWorld flag is true from a wipe's start until
 * its midpoint callback returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIIntersitialGroup :UIGroup
{

    public static bool LoadingWorld = false;
    public RectTransform Mask;
    public Vector3 LeftPosition;
    public Vector3 RightPosition;
    IEnumerator TransitionNum;

    /// <summary>
    /// Read by the midpoint callbacks, so each Run method sets these before starting the coroutine.
    /// </summary>
    eWorlds targetWorld;

    eWorldSide targetSide;

    System.Action loadResponse;

    public static UIIntersitialGroup instance;

    private void Awake()
    {
        // Each Awake overwrites the static reference, so it points to the most recently awakened
        // group.
        instance = this;
    }


    /// <summary>
    /// Mirrored wipe (x scale -1) from LeftPosition to RightPosition that moves to the next world
    /// at the midpoint.
    /// </summary>
    public void RunLeftAnimation()
    {
        if(TransitionNum == null)
        {            
            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(-1, 1, 1);
            TransitionNum = TriggerTransition(LeftPosition, RightPosition, LoadNextWorld);
            StartCoroutine(TransitionNum);

            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_RtoL);
        }
    }

    /// <summary>
    /// Unmirrored wipe from RightPosition to LeftPosition that moves to the previous world at the
    /// midpoint.
    /// </summary>
    public void RunRightAnimation()
    {
        if(TransitionNum == null)
        {
            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(1, 1, 1);
            TransitionNum = TriggerTransition(RightPosition, LeftPosition, LoadPreviousWorld);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);
        }
    }

    /// <summary>
    /// Loads the stored world at the midpoint, forcing side A unless side B is unlocked there.
    /// </summary>
    public void RunRightAnimation(eWorlds world)
    {
        if (TransitionNum == null)
        {
            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(-1, 1, 1);

            targetWorld = world;
            TransitionNum = TriggerTransition(LeftPosition, RightPosition, LoadTargetWorld);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);
        }
    }

    /// <summary>
    /// Calls Response after the world loads, and skips it when null.
    /// </summary>
    public void RunRightAnimation(eWorlds world,System.Action Response)
    {
        if (TransitionNum == null)
        {
            loadResponse = Response;

            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(-1, 1, 1);

            targetWorld = world;
            TransitionNum = TriggerTransition(LeftPosition, RightPosition, LoadTargetWResponse);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);
        }
    }

    /// <summary>
    /// Also switches to targetSide at the midpoint, but only if that side is unlocked.
    /// </summary>
    public void RunRightAnimation(eWorlds world, eWorldSide targetSide, System.Action Response)
    {
        if (TransitionNum == null)
        {
            // The this prefix is needed because the parameter shares the field's name.
            this.targetSide = targetSide;
            loadResponse = Response;

            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(-1, 1, 1);

            targetWorld = world;
            TransitionNum = TriggerTransition(LeftPosition, RightPosition, LoadTargetSide);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);

        }
    }

    /// <summary>
    /// Uses the caller's action as the midpoint callback and loads nothing itself.
    /// </summary>
    public void RunRightAnimation(System.Action callback)
    {
        if (TransitionNum == null)
        {           
            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(-1, 1, 1);

            TransitionNum = TriggerTransition(LeftPosition, RightPosition, callback);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);
        }
    }

    /// <summary>
    /// Swaps the side at the midpoint using the unmirrored right-to-left wipe.
    /// </summary>
    public void RunAnimationSwap()
    {
        if (TransitionNum == null)
        {
            Mask.gameObject.SetActive(true);
            Mask.transform.localScale = new Vector3(1, 1, 1);
            TransitionNum = TriggerTransition(RightPosition, LeftPosition, SwapSide);
            StartCoroutine(TransitionNum);
            SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Curtain_LtoR);
        }
    }

    void LoadTargetWResponse()
    {

        LoadTargetWorld();
        if (loadResponse != null)
        {
            loadResponse();

        }

    }

    /// <summary>
    /// Sets the side before LoadTargetWorld runs, which still resets it to A when side B is locked.
    /// </summary>
    void LoadTargetSide()
    {
        if (WorldSelector.instance.IsSideUnlocked(targetWorld, targetSide))
        {
            WorldSelector.currentSide = targetSide;
        }
        LoadTargetWResponse();
    }

    
    void LoadTargetWorld()
    {
        // With side B locked in the target world, the side is forced to A, so a side left over
        // from another world is not kept.
        if (!WorldSelector.instance.IsSideUnlocked(targetWorld, eWorldSide.B))
        {
            WorldSelector.currentSide = eWorldSide.A;
        }
        WorldSelector.instance.LoadWorld(targetWorld);
    }


    void SwapSide()
    {
        WorldSelector.instance.SwapSide();
    }

    void LoadNextWorld()
    {
        WorldSelector.instance.MoveNextWorld();
    }

    void LoadPreviousWorld()
    {
        WorldSelector.instance.MovePreviousWorld();
    }

    /// <summary>
    /// Advances t by 0.008 per fixed update, so a wipe takes about 125 steps: roughly 2.5 seconds
    /// at Unity's default 0.02 second fixed step.
    /// </summary>
    public IEnumerator TriggerTransition(Vector3 StartPosition, Vector3 EndPosition,System.Action middleCallback)
    {
        LoadingWorld = true;
        float t = 0;
        bool TriggerAction = false;
        while (t<1)
        {
            Mask.transform.localPosition = Vector3.Lerp(StartPosition, EndPosition, t);
            t += 0.008f;
            // Fires once, on the first step where t reaches 0.5 (about step 63). LoadingWorld
            // clears right after, even with a null callback.
            if (t >= 0.5f && !TriggerAction)
            {
                TriggerAction = true;

                if (middleCallback != null)
                {
                    middleCallback();

                }
                LoadingWorld = false;
            }
            yield return new WaitForFixedUpdate();
        }
        // Snaps to the end because the last lerp used t below 1, then hides the mask and frees the
        // lock.
        Mask.transform.localPosition = EndPosition;
        Mask.gameObject.SetActive(false);
        TransitionNum = null;
        yield break;
    }


}
