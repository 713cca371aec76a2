/*
 * Holds the game list shared by the promo scripts. A successful download's JSON is parsed, stored
 * in PlayerPrefs with a timestamp, kept in memory and broadcast through SuccessGamesEvent. Reading
 * games gives null when there is no timestamp or it is more than a day old, so callers treat a
 * stale cache like an empty one and download again. HyperGame mirrors one entry of the JSON and
 * turns its colour strings into Colors.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace RensaVia.CrossPromotion
{
    public static class CrossPromotionState
    {
        public delegate void CrossPromotionFailedEvent(string response);
        public delegate void CrossPromotionSuccessEvent(HyperGame[] games_list);

        public static event CrossPromotionSuccessEvent SuccessGamesEvent;
        public static event CrossPromotionFailedEvent FailedGameEvent;

        /// <summary>
        /// Only to the minute: the stored timestamp drops seconds, so a reloaded value can be up to
        /// a minute earlier than the moment saved.
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm";

        public const string URL = "https://promo-service.example/api/game/";
        public const string LAST_UPDATED_KEY = "HYPER_CROSS_PROMOTION_LAST_UPDATED";
        public const string JSON_STRING_KEY = "HYPER_CROSS_PROMOTION_JSON_STRING";

        private static DateTime? _lasUpdated;
        /// <summary>
        /// Loaded lazily from PlayerPrefs on first read; assigning null clears only the in-memory
        /// value and leaves the stored string.
        /// </summary>
        public static DateTime? lastUpdated
        {
            get
            {
                if (_lasUpdated == null && PlayerPrefs.HasKey(LAST_UPDATED_KEY))
                {
                    _lasUpdated = DateTime.ParseExact(PlayerPrefs.GetString(LAST_UPDATED_KEY), DATE_FORMAT, CultureInfo.InvariantCulture);
                }
                return _lasUpdated;
            }

            set
            {
                _lasUpdated = value;
                if (_lasUpdated == null)
                {
                    return;
                }
                PlayerPrefs.SetString(LAST_UPDATED_KEY, _lasUpdated.Value.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
                Debug.Log(string.Format("{0} {1}", "Last updated:", PlayerPrefs.GetString(LAST_UPDATED_KEY)));
            }
        }

        private static HyperGame[] _games;
        public static HyperGame[] games
        {
            get
            {
                Debug.Log("Json:");
                Debug.Log(PlayerPrefs.GetString(JSON_STRING_KEY));
                Debug.Log(string.Format("Last updated: {0}", lastUpdated));
                if (lastUpdated == null)
                {
                    return null;
                }

                // Example: saved 30 hours ago gives 1.25 days and null, while at 20 hours the list
                // is returned. Local time is used both when saving and here.
                if ((DateTime.Now - lastUpdated.Value).TotalDays > 1)
                {
                    return null;
                }

                // Parsed from the stored JSON only once; later reads reuse the in-memory array.
                if (_games == null && PlayerPrefs.HasKey(JSON_STRING_KEY))
                {
                    _games = JsonUtility
                        .FromJson<HyperGames>(
                            PlayerPrefs.GetString(JSON_STRING_KEY)
                        ).games;
                }
                return _games;
            }
            set
            {
                _games = value;
            }
        }

        public static void SuccesfullCall(string response)
        {
            Debug.Log(string.Format("WWW Succes: {0}", response));

            // Raw JSON and timestamp are saved after parsing, so a body that is not JSON throws
            // before it is cached, and a response without games still renews the cache for a day.
            HyperGames hg = JsonUtility.FromJson<HyperGames>(response);

            PlayerPrefs.SetString(JSON_STRING_KEY, response);
            lastUpdated = DateTime.Now;

            // A response without a games array stops here, so no event fires and the in-memory
            // list stays as it was.
            if (hg.games == null)
            {
                return;
            }

            games = hg.games;
            if (SuccessGamesEvent != null)
            {
                SuccessGamesEvent(games);
            }


        }

        /// <summary>
        /// Only logs and forwards the error; the cache is left alone, so an older list stays usable
        /// until it expires.
        /// </summary>
        public static void FailedCall(string error)
        {
            Debug.Log(string.Format("WWW Error: {0}", error));
            if (FailedGameEvent != null)
            {
                FailedGameEvent(error);
            }
        }


    }

    [System.Serializable]
    public class HyperGames
    {
        public HyperGame[] games;
    }

    [System.Serializable]
    public class HyperGame
    {
        public int pk;
        public int order;
        public int cross_promotion;
        public string name;
        public string slug;
        public string colorBG;
        public string colorFG;
        public string logo;
        public string storeIcon;
        public string socialImage;
        public string crossPromo;
        public string intersitial;
        public string description;
        public string androidLink;
        public string iOSLink;

        public Color ColorFG()
        {
            // If parsing fails, TryParseHtmlString still overwrites c, so black is set again.
            Color c = Color.black;
            if (!ColorUtility.TryParseHtmlString(colorFG, out c))
            {
                c = Color.black;
            }
            return c;
        }

        public Color ColorBG()
        {
            Color c = Color.black;
            if (!ColorUtility.TryParseHtmlString(colorBG, out c))
            {
                c = Color.black;
            }
            return c;
        }
    }


}
