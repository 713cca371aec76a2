using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name. There is no audio output here: a played clip is
/// kept in lastClip and logged, and the music volume that a faded clip lowers is kept in
/// musicVolume.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [SerializeField] private string[] coinClips = { "Chichens_SFXv3_Coin1", "Chichens_SFXv3_Coin2", "Chichens_SFXv3_Coin3" };
    [SerializeField] private string[] gemClips = { "Chichens_SFXv3_Gem1", "Chichens_SFXv3_Gem2" };
    [SerializeField] private string[] missedTapClips = { "Chichens_SFXv3_Tap_miss1", "Chichens_SFXv3_Tap_miss2" };
    [SerializeField] private string[] tapCoinClips = { "Chichens_SFXv3_Tap_coin1", "Chichens_SFXv3_Tap_coin2" };

    /// <summary>
    /// While a faded clip plays the music drops to this volume, then comes back.
    /// </summary>
    [SerializeField] private float fadedMusicVolume = 0.2f;
    [SerializeField] private float fadeTime = 2f;

    public string lastClip;
    public float musicVolume = 1f;

    IEnumerator fadeNum;

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(eSoundClips clip)
    {
        Play(clip.ToString());
    }

    /// <summary>
    /// For clips that must stand out (a new chichen): the music steps back while it plays.
    /// </summary>
    public void PlaySoundMusicFade(eSoundClips clip)
    {
        Play(clip.ToString());
        if (!gameObject.activeInHierarchy)
            return;
        if (fadeNum != null)
            StopCoroutine(fadeNum);
        fadeNum = FadeMusic();
        StartCoroutine(fadeNum);
    }

    IEnumerator FadeMusic()
    {
        musicVolume = fadedMusicVolume;
        yield return new WaitForSeconds(fadeTime);
        musicVolume = 1f;
        fadeNum = null;
    }

    void OnDisable()
    {
        musicVolume = 1f;
        fadeNum = null;
    }

    void Play(string clip)
    {
        lastClip = clip;
        Debug.Log("Sound: " + clip);
    }

    /// <summary>
    /// The random plays vary a repeated sound; without a SoundManager in the scene they are silent.
    /// </summary>
    static void PlayRandom(string[] clips)
    {
        if (clips.Length > 0)
            instance.Play(clips[Random.Range(0, clips.Length)]);
    }

    public static void PlayRandomCoinSound()
    {
        if (instance != null) PlayRandom(instance.coinClips);
    }

    public static void PlayRandomGemSound()
    {
        if (instance != null) PlayRandom(instance.gemClips);
    }

    public static void PlayRandomMissedTap()
    {
        if (instance != null) PlayRandom(instance.missedTapClips);
    }

    public static void PlayRandomTapCoinSound()
    {
        if (instance != null) PlayRandom(instance.tapCoinClips);
    }
}
