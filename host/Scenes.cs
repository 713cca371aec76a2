// The game's scenes and prefabs as the Unity editor would hold them: scene 0 (splash) and scene 1 (game).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Windows and pop-ups that `show` lists when open.</summary>
        public static readonly List<GameObject> Panels = new List<GameObject>();

        public static void Register()
        {
            SceneManager.Register(0, BuildSplash);
            SceneManager.Register(1, BuildGame);
        }

        static void BuildSplash()
        {
            var canvas = Obj("SplashCanvas");
            var loader = Add<SplashSceneLoader>("Logo", canvas.transform);
            loader.gameObject.AddComponent<Image>();
            loader.colorScreen = Add<Image>("ColorScreen", canvas.transform);
            loader.GameSplashImage = Add<Image>("GameSplash", canvas.transform, false);
            loader.progressBar = Add<Image>("ProgressBar", canvas.transform);
            loader.betaScreen = Obj("BetaScreen", canvas.transform, false);
            // The splash starts loading the game as soon as it shows.
            var starter = loader.gameObject.AddComponent<OnEnableTriggerEvents>();
            var onEnable = new UnityEngine.Events.UnityEvent();
            onEnable.AddPersistentListener(loader, "LoadGame");
            starter.Set("enabledEvent", onEnable);
        }

        static void BuildGame()
        {
            Panels.Clear();
            BuildPrefabs();
            BuildGarden();
            BuildMenus();
        }
    }
}
