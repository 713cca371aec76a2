using UnityEngine;

/// <summary>
/// The first-run tutorial and the one-time hints after it. First run: the garden opens empty with
/// an egg to tap; tapping it breaks it and the Forest garden loads with its first chichen. Each
/// hint is a scene object shown once and remembered in PlayerPrefs.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    /// <summary>
    /// True from the first run until the tutorial egg is broken. Set in Awake, so Garden.Start
    /// already sees it.
    /// </summary>
    public static bool onTutorial;

    /// <summary>
    /// The first early open of an egg is free until one has been paid for (Hatcher).
    /// </summary>
    public static bool freeHatch
    {
        get
        {
            return !PlayerPrefs.HasKey("FREE_OPEN");
        }
    }

    const string TutorialKey = "TUTORIAL_DONE";

    /// <summary>
    /// The egg shown on the first run; its button calls EggBreakContinueTutorial.
    /// </summary>
    [SerializeField] GameObject tutorialEgg;
    /// <summary>
    /// "Tap it!" pointer, over the tutorial egg and later over the first egg slot.
    /// </summary>
    [SerializeField] GameObject tapItHint;
    [SerializeField] GameObject halfDiscountHint;
    [SerializeField] GameObject logFullHint;
    [SerializeField] GameObject newWorldHint;

    private void Awake()
    {
        instance = this;
        onTutorial = PlayerPrefs.GetInt(TutorialKey) == 0;
    }

    /// <summary>
    /// Garden.LoadTutorial: shows the egg and tells the player to tap it.
    /// </summary>
    public void StartStepTutorial()
    {
        onTutorial = true;
        tutorialEgg.SetActive(true);
        TapItTutorial();
    }

    public void TapItTutorial()
    {
        tapItHint.SetActive(true);
    }

    public void DisableTapItTutorial()
    {
        tapItHint.SetActive(false);
    }

    /// <summary>
    /// The egg breaks: the tutorial ends and the Forest garden loads, whose empty side A reveals
    /// its first chichen. The egg pop-ups of a full bar are allowed from now on.
    /// </summary>
    public void EggBreakContinueTutorial()
    {
        if (!onTutorial)
            return;

        tutorialEgg.SetActive(false);
        DisableTapItTutorial();

        onTutorial = false;
        PlayerPrefs.SetInt(TutorialKey, 1);
        PlayerPrefs.SetInt("TUTORIAL_EGG_FILLED", 1);

        WorldSelector.instance.LoadWorld(eWorlds.Forest);
    }

    /// <summary>
    /// Side A of the world is full: the next world is half price now. Once per world, and only
    /// while that next world is still locked.
    /// </summary>
    public void EnableHalfDiscountTutorial(eWorlds world)
    {
        ShowWorldHint(halfDiscountHint, "HALF_DISCOUNT_TUTORIAL_", world);
    }

    /// <summary>
    /// Every creature of the world is in the log: the next world is free now.
    /// </summary>
    public void EnableLogFullTutorial(eWorlds world)
    {
        ShowWorldHint(logFullHint, "LOG_FULL_TUTORIAL_", world);
    }

    /// <summary>
    /// Points at the map after the third full bar; the key stops CanvasManager asking again.
    /// </summary>
    public void EnableNewWorldTutorial()
    {
        if (PlayerPrefs.HasKey("WORLD_TUTORIAL"))
            return;

        PlayerPrefs.SetInt("WORLD_TUTORIAL", 1);
        newWorldHint.SetActive(true);
    }

    void ShowWorldHint(GameObject hint, string key, eWorlds world)
    {
        int next = (int)world + 1;
        if (next >= System.Enum.GetNames(typeof(eWorlds)).Length)
            return;
        if (WorldManager.isWorldUnlocked((eWorlds)next, eWorldSide.A) || PlayerPrefs.HasKey(key + world))
            return;

        PlayerPrefs.SetInt(key + world, 1);
        hint.SetActive(true);
    }
}
