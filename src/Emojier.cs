/*
 * Builds a TextMesh Pro sprite tag whose index is the eEmoji value.
 */
using UnityEngine;
using TMPro;
public static class Emojier
{
    public static string GetEmoji(eEmoji type)
    {
        return "<sprite="+((int)type)+">";
    }
}
