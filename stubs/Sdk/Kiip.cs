// Stand-in for the Kiip rewards SDK (Kiip.saveMoment, Kiip.showPoptart and its events). A saved
// moment finishes on the next frame, like the network reply; no reward content is offered here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Kiip : MonoBehaviour
{
    public class Content
    {
        public string momentId;
        public int quantity;
    }

    public static event Action<bool> onSaveMomentFinishedEvent;
    public static event Action<Content> onContentEvent;

    /// <summary>Every moment saved, in order.</summary>
    public static readonly List<string> SavedMoments = new List<string>();

    static Kiip runner;
    static int unfinished;

    public static void saveMoment(string momentId)
    {
        SavedMoments.Add(momentId);
        unfinished++;
        Debug.Log("[Kiip] moment saved: " + momentId);
        if (runner == null)
        {
            var go = new GameObject("Kiip");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<Kiip>();
        }
    }

    public static void showPoptart()
    {
        Debug.Log("[Kiip] poptart shown");
    }

    void Update()
    {
        while (unfinished > 0)
        {
            unfinished--;
            if (onSaveMomentFinishedEvent != null) onSaveMomentFinishedEvent(true);
        }
    }
}
