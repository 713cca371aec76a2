/*
 * Picks one game from the cached cross-promotion list, downloads its interstitial picture, and
 * shows the interstitial UI once the picture is ready, unless a scene loads first or the tutorial
 * is unfinished. Setting game runs Refresh, which starts DownloadImg and sets the store link on
 * the button. DownloadImg sets hasBeenLoaded, which Start polls. A successful download caches the
 * picture and link in PlayerPrefs, so a later failed download can fall back to them. Shows and
 * clicks are reported as analytics events carrying the game name.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System;
using RensaVia.CrossPromotion;
using UnityEngine.Analytics;
using System.Collections.Generic;
public class HyperCrossInterstatial : MonoBehaviour
{
    public GameObject background;
    public GoToWeb webPageBtn;

    public string gameName;
    private Image _image;

    public GameObject uiGO;
    /// <summary>
    /// Set by DownloadImg once a sprite is in place; Start waits on it before showing uiGO.
    /// </summary>
    bool hasBeenLoaded = false;
    /// <summary>
    /// Set by any scene load through OnLevelLoad, and it stops Start from showing the interstitial.
    /// </summary>
    bool cancelLoad = false;

    public string tutorialFinishedPlayerPrefsKey;
    public float loadingTimeLogo = 2.1f;

    /// <summary>
    /// True when the picture came from the PlayerPrefs cache; Refresh then applies the cached link
    /// and starts no new download.
    /// </summary>
    bool usingMemory;

    public Image image
    {
        get
        {

            // Fetched lazily from background, so background needs an Image component.
            if (_image == null)
            {
                _image = background.GetComponent<Image>();
            }

            return _image;
        }

        set
        {
            _image = value;
            // With a game set and no cached picture in use, Refresh starts a download that will
            // later replace the sprite of this image.
            Refresh();
        }
    }

    private HyperGame _game;
    public HyperGame game
    {
        get
        {
            return _game;
        }
        set
        {
            _game = value;
            // Each assignment reruns Refresh, so the new game's picture and link are applied at
            // once.
            Refresh();
        }
    }

    IEnumerator Start()
    {
        if (gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }

        if (tutorialFinishedPlayerPrefsKey == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: There should be a Tutorial PlayerPref!");
        }

        // The list is read before the one-second wait, so games that arrive during the wait are
        // not seen here.
        var allGames = CrossPromotionState.games;
        yield return new WaitForSeconds(1f);
        if (allGames != null)
        {

            List<int> activeCrossPromotionIndex = new List<int>();
            List<int> onlyVisibleIndex = new List<int>();
            for (int i = 0; i < allGames.Length; i++)
            {
                // A cross_promotion of 2 or more marks an actively promoted game, and any value
                // above 0 makes a game visible, so every active game is also in the visible list.
                if (allGames[i].cross_promotion >= 2)
                {
                    activeCrossPromotionIndex.Add(i);
                }

                if (allGames[i].cross_promotion > 0)
                {
                    onlyVisibleIndex.Add(i);
                }
            }

            // With no actively promoted game this starts at -1 (no game) and is replaced only when
            // a visible game exists.
            int gameIndex = activeCrossPromotionIndex.Count > 0 ? activeCrossPromotionIndex[0] : -1;

            if (activeCrossPromotionIndex.Count > 0)
            {
                // Example: games [this game cp 2, B cp 1, C cp 0] give active [0] and visible
                // [0,1], and the loop below draws from visible until it gets index 1. If visible
                // holds only this game, index 0 stays.
                if (activeCrossPromotionIndex.Count == 1  && allGames[activeCrossPromotionIndex[0]].name == gameName)
                {
                    if(onlyVisibleIndex.Count > 1)
                    {
                        int failInteration = 0;
                        gameIndex = activeCrossPromotionIndex[0];
                        while (gameIndex == activeCrossPromotionIndex[0])
                        {
                            // This game is the only active one: a random visible game is tried instead.
                            gameIndex = onlyVisibleIndex[UnityEngine.Random.Range(0, onlyVisibleIndex.Count)];
                            failInteration++;
                            // The loop ends after the 11th draw, so with bad luck the index can
                            // still point to this game.
                            if (failInteration > 10)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    int failInteration = 0;
                    do
                    {
                        // Draws among active games until one not named gameName comes up, for at
                        // most 11 draws; if every active game is this one, it ends on one of them.
                        gameIndex = activeCrossPromotionIndex[UnityEngine.Random.Range(0, activeCrossPromotionIndex.Count)];
                        failInteration++;
                        if (failInteration > 10)
                        {
                            break;
                        }
                    }
                    while (allGames[gameIndex].name == gameName);
                }
            }
            else
            {
                // With no active game, a visible one is drawn the same way; with none visible
                // either, gameIndex stays -1 and no game is set.
                if (onlyVisibleIndex.Count > 0)
                {
                    int failInteration = 0;
                    do
                    {
                        gameIndex = onlyVisibleIndex[UnityEngine.Random.Range(0, onlyVisibleIndex.Count)];
                        failInteration++;
                        if (failInteration > 10)
                        {
                            break;
                        }
                    }
                    while (allGames[gameIndex].name == gameName);
                }
            }

            if (gameIndex >= 0)
            {
                game = allGames[gameIndex];
            }
        }

        // Any later scene load sets cancelLoad, so the interstitial is not shown once the player
        // has moved on.
        SceneManager.sceneLoaded += OnLevelLoad;

        // Shown only when the tutorial flag is nonzero, or when the key is literally Skip.
        if (PlayerPrefs.GetInt(tutorialFinishedPlayerPrefsKey) != 0 || tutorialFinishedPlayerPrefsKey == "Skip")
        {

            yield return new WaitForSeconds(loadingTimeLogo);

            int tries = 0;
            // Polls every 0.2 s for up to 51 checks, about 10.2 s after the logo delay, and stops
            // early on a scene load.
            while (!hasBeenLoaded && tries <= 50)
            {
                if (cancelLoad)
                {
                    break;
                }

                yield return new WaitForSeconds(0.2f);
                tries++;
            }

            // If the picture never loaded, for example after a failed download with no cached
            // copy, nothing is shown.
            if (hasBeenLoaded && !cancelLoad)
            {
                uiGO.SetActive(true);
                ShowCrossPromo(game.name);
            }
        }
    }

    /// <summary>
    /// Reports a click for whatever name is passed in, such as a banner's game.
    /// </summary>
    public void ClickBanner(string value)
    {
        ClickCrossPromo(value);
    }

    public void ClickPromo()
    {
        ClickCrossPromo(game.name);
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoad;
    }

    public void Refresh()
    {
        // With no game, or with the cached picture in use, only the link stored by the last
        // successful download is applied.
        if (game != null && ! usingMemory)
        {
            // The interstitial field is passed as external, so the picture is downloaded rather
            // than loaded from Resources.
            SetPicture(game.intersitial, true);
            webPageBtn.SetWebLink(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        }else
        {
            webPageBtn.SetWebLink(PlayerPrefs.GetString("WebLink"));  

        }
    }

    public void SetPicture(string path, bool isExternal)
    {
        if (!isExternal)
        {
            // Resources.Load returns null when no asset matches, which leaves the image with no
            // sprite.
            image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        }else
        {
            StartCoroutine(DownloadImg(path));

        }
    }

    IEnumerator DownloadImg(string url)
    {
        // Cleared first, so a new download resets the readiness that Start waits for.
        hasBeenLoaded = false;
        // The 1x1 texture is resized to the picture's size by LoadImage or LoadImageIntoTexture.
        var texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("No internet conection or couldn't download the image");
            // Without a cached copy, hasBeenLoaded stays false and the interstitial is not shown.
            if (PlayerPrefs.HasKey("ImgIntersitial"))
            {
                texture.LoadImage(Convert.FromBase64String(PlayerPrefs.GetString("ImgIntersitial")));
                var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                image.sprite = sprite;
                usingMemory = true;
                hasBeenLoaded = true;
                // The cached picture opens the store page stored with it.
                webPageBtn.SetWebLink(PlayerPrefs.GetString("WebLink"));
            }
        }
        else
        {
            www.LoadImageIntoTexture(texture);
            var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            usingMemory = false;
            hasBeenLoaded = true;
            // Caches the picture as Base64 PNG together with the platform link, so a later offline
            // start can show the same game.
            PlayerPrefs.SetString("ImgIntersitial", Convert.ToBase64String(texture.EncodeToPNG()));
            PlayerPrefs.SetString("WebLink", (Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink));
        }
    }

    void OnLevelLoad(Scene scene, LoadSceneMode mode)
    {
        cancelLoad = true;
    }

    /// <summary>
    /// Static so other scripts can report promo shows; the event carries the name under Game Name.
    /// </summary>
    public static void ShowCrossPromo(string gameName)
    {
        string eventName = "Cross Promo Show";
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("Game Name", gameName);
        Analytics.CustomEvent(eventName, dictionary);
    }

    public static void ClickCrossPromo(string gameName)
    {
        string eventName = "Cross Promo Click";
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("Game Name", gameName);
        Analytics.CustomEvent(eventName, dictionary);
    }
}
