using System.Collections;
using UnityEngine;

/// <summary>
/// The share prompt that pops up after a chichen joins the garden (or on Space). It sits on the
/// share button itself, whose click the scene wires to SocialShareActions.NormalShare, and hides
/// again after showTime.
/// </summary>
public class ShareButtonUI : MonoBehaviour
{
    [SerializeField] private ScaleTweener tween;
    [SerializeField] private float showTime = 6f;

    IEnumerator hideNum;

    /// <summary>
    /// Showing it again restarts its time.
    /// </summary>
    public void EnableTrigger()
    {
        gameObject.SetActive(true);
        if (tween != null)
            tween.PlayTween();

        if (hideNum != null)
            StopCoroutine(hideNum);
        hideNum = HideLater();
        StartCoroutine(hideNum);
    }

    IEnumerator HideLater()
    {
        yield return new WaitForSeconds(showTime);
        hideNum = null;
        gameObject.SetActive(false);
    }
}
