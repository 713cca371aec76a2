using UnityEngine;
/// <summary>
/// Play a soundclip when a object is enabled
/// </summary>
public class OnEnablePlaySound : MonoBehaviour
{
    public eSoundClips clip;
    public bool Faded = false;

    /// <summary>
    /// Plays again each time the object is enabled, not just the first time.
    /// </summary>
    private void OnEnable() {
        // Faded picks the music-fade playback instead of the plain one.
        if(Faded == false)
            SoundManager.instance.PlaySound(clip);
        else
            SoundManager.instance.PlaySoundMusicFade(clip);
    }
}
