/*
 * Keeps its object across scene loads. When the cached game list is missing or more than a day old
 * and downloadOnEnable is set, it downloads the list and hands the body to CrossPromotionState,
 * which parses, caches and broadcasts it. The first instance becomes the static instance that
 * other scripts use to show the banner container, which also logs an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using RensaVia.CrossPromotion;


public class HyperCrossActions : MonoBehaviour
{
    public bool downloadOnEnable;
    public static HyperCrossActions instance;
    public GameObject crossPromoBanners;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }


        if (CrossPromotionState.games == null && downloadOnEnable)
        {
            Debug.Log(CrossPromotionState.games);
            GetGames();
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Refresh()
    {
    }

    private void HandleGames(HyperGame[] games)
    {
    }

    public void GetGames()
    {
        StartCoroutine(GetGamesRutine());
    }

    IEnumerator GetGamesRutine()
    {
        WWW www = new WWW(CrossPromotionState.URL);
        // Yields until the request finishes; a non-null error goes to FailedCall, and otherwise
        // the body goes to SuccesfullCall.
        yield return www;
        if (www.error != null)
        {
            CrossPromotionState.FailedCall(www.error);
        }
        else
        {
            CrossPromotionState.SuccesfullCall(www.text);
        }
    }

    public void ShowCrossPromo()
    {
        crossPromoBanners.SetActive(true);
        Analytics.CustomEvent("Banner Promo Show");
    }
}
