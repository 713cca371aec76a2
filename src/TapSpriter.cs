using System.Collections;
using UnityEngine;

/// <summary>
/// The hit mark of a tap that struck a chichen: PlayerGameInput raises staminaHit, and the mark
/// shows at the touch for showTime.
/// </summary>
public class TapSpriter : MonoBehaviour
{
    public static bool staminaHit;

    [SerializeField] private GameObject hitMark;
    [SerializeField] private float showTime = 0.2f;

    IEnumerator showNum;

    void LateUpdate()
    {
        if (!staminaHit)
            return;
        staminaHit = false;

        if (Camera.main != null)
        {
            Vector3 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            hitMark.transform.position = new Vector3(touch.x, touch.y, hitMark.transform.position.z);
        }

        if (showNum != null)
            StopCoroutine(showNum);
        showNum = ShowHit();
        StartCoroutine(showNum);
    }

    IEnumerator ShowHit()
    {
        hitMark.SetActive(true);
        yield return new WaitForSeconds(showTime);
        hitMark.SetActive(false);
        showNum = null;
    }
}
