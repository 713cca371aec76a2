using UnityEngine;
using Google2u;

/// <summary>
/// Picks the text of the current language from the GameTexts table. The language is saved under
/// "LANGUAGE": 0 is English (the default), 1 is Spanish.
/// </summary>
public static class LanguageWizard
{
    const string LanguageKey = "LANGUAGE";

    static readonly GameTexts.rowIds[] shareMessages =
    {
        GameTexts.rowIds.share_party1,
        GameTexts.rowIds.share_party2,
        GameTexts.rowIds.share_party3
    };

    public static int GetCurrentLanguageID()
    {
        return PlayerPrefs.HasKey(LanguageKey) ? PlayerPrefs.GetInt(LanguageKey) : 0;
    }

    public static string GetGameText(GameTexts.rowIds id)
    {
        GameTextsRow row = GameTexts.Instance.GetRow(id);
        switch (GetCurrentLanguageID())
        {
            case 1:
                return row._ESP;
            default:
                return row._EN;
        }
    }

    /// <summary>
    /// One of the party share messages, at random.
    /// </summary>
    public static string GetRandomMessage()
    {
        return GetGameText(shareMessages[Random.Range(0, shareMessages.Length)]);
    }

    /// <summary>
    /// The tags appended to every shared message.
    /// </summary>
    public static string GetShareHash()
    {
        return " #chichen #garden";
    }
}
