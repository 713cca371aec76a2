/*
 * Tappable flying object: outside a mini-game, a tap fires the tapped callback, deactivates the
 * object and plays a sound.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Events;

public class AdFly : MonoBehaviour
{

    public System.Action tapped;

    public SpriteRenderer lRenderer;
    public void OnTap()
    {

        if (MiniGameManager.OnMiniGame)
            return;

        if (tapped != null)
            tapped();

        gameObject.SetActive(false);
        SoundManager.instance.PlaySound(eSoundClips.Chichens_SFXv3_Flying_chest1);
    }

    private void FixedUpdate()
    {
        // Checked every physics step, so the sprite hides as soon as a mini-game starts.
        if (MiniGameManager.OnMiniGame)
            lRenderer.enabled = false;
        else
            lRenderer.enabled = true;


    }
}
