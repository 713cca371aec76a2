/*
 * Plays the configured sound clip through the shared SoundManager each time the sibling Button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSubscribeAndPlay : MonoBehaviour
{
    public eSoundClips clip;
    private Button button;
    private void Awake() {
        button = GetComponent<Button>();
        button.onClick.AddListener(PlaySound);
    }

    private void PlaySound() {
        SoundManager.instance.PlaySound(clip);
    }
}
