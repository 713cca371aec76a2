using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System;
using RensaVia.CrossPromotion;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Fills three banners: slot 0 with the first listed game unless it is this game, then two other
/// distinct random games.
/// </summary>
public class HyperCrossPromo : MonoBehaviour
{
    public GameObject[] banners;

    public string gameName;
    private string[] gameNames = new string[3];

    public void Awake()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    void OnDestroy()
    {
        CrossPromotionState.SuccessGamesEvent -= HandleGames;
    }

    void OnEnable()
    {
        if (gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }
        HandleGames(CrossPromotionState.games);
    }

    private void HandleGames(HyperGame[] games)
    {
        if (games == null || games.Length == 0)
        {
            return;
        }

        // Random index from 1 to Length-1; with a single game, Range(1,1) returns 1, which is
        // outside the array, so slot 0 is left as it is.
        int gameIndex = UnityEngine.Random.Range(1, games.Length);

        if (games[0].name != gameName)
        {
            SetGame(0, games[0]);
            gameIndex = 0;
        }
        else if (gameIndex < games.Length)
        {
            SetGame(0, games[gameIndex]);
        }

        // The game shown in slot 0 is excluded, so the two picks never repeat it.
        var randomGames = GetTwoRandomGames(gameIndex, 1, games.Length, games);
        SetGame(1, randomGames[0]);
        SetGame(2, randomGames[1]);
    }

    /// <summary>
    /// Loops until a game is found that is not cantUse, not this game and not the first pick; with
    /// too few eligible games the picks left are null.
    /// </summary>
    private HyperGame[] GetTwoRandomGames(int cantUse, int minItt, int maxItt, HyperGame[] games)
    {
        HyperGame[] randomGames = new HyperGame[2];
        for (int i = 0; i < 2; i++)
        {
            if (Array.FindIndex(games, minItt, maxItt - minItt, g => g != games[cantUse] && g.name != gameName && g != randomGames[0]) < 0)
            {
                break;
            }
            var rand = cantUse;
            while (rand == cantUse)
            {
                rand = UnityEngine.Random.Range(minItt, maxItt);
                if (games[rand].name == gameName)
                {
                    rand = cantUse;
                }
                else if (i > 0 && randomGames[0] == games[rand])
                {
                    rand = cantUse;
                }
                else
                {
                    randomGames[i] = games[rand];
                }
            }
        }
        return randomGames;
    }

    private void SetGame(int bannerItt, HyperGame game)
    {
        // A pick left empty for want of games leaves its banner as it is.
        if (game == null)
        {
            return;
        }
        banners[bannerItt].GetComponent<GoToWeb>().SetWebLink(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        StartCoroutine(DownloadAndSetImg(banners[bannerItt].GetComponent<Image>(), game.crossPromo));
        gameNames[bannerItt] = game.name;
    }

    /// <summary>
    /// A failed download leaves the banner as it is.
    /// </summary>
    IEnumerator DownloadAndSetImg(Image image, string url)
    {
        Debug.Log(url);
        var texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        image.enabled = true;
    }

    /// <summary>
    /// value is the banner slot 0 to 2 and reports the game most recently set there.
    /// </summary>
    public void ClickBannerPromo(int value)
    {
        string eventName = "Banner Promo Click";
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("Game Name", gameNames[value]);
        Analytics.CustomEvent(eventName, dictionary);
    }
}
