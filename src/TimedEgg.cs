/*
 * Drives one egg slot whose state lives in storage: DateEvents holds the hatch date under a key
 * built from ID, plus a "_START" variant, and PlayerPrefs holds the world. CheckEgg reads that
 * storage back and sets the visible parts to match. FillEgg writes the dates and world, OpenEgg
 * and ForceOpen reset the hatch date to DateTime.MinValue after adding a chichen to the Garden,
 * and all three call CheckEgg. FixedUpdate refreshes the label, the animator and the visibility of
 * the timer bar on each physics step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TimedEgg : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI arrowLabel;
    [SerializeField] private GameLabelTimer timer;
    [SerializeField] private GameObject TimerBar;

    [SerializeField] private Image EggImage;
    [SerializeField] private Image LockedImage;
    [SerializeField] private ScaleTweener tween;
    [SerializeField] private Hatcher hatcher;

    [SerializeField] private Animator mAnimator;
    [SerializeField] private GameObject EggBg;
    /// <summary>
    /// Animator bool parameter name shared by OpenEgg, ForceOpen and FixedUpdate.
    /// </summary>
    static string readyId = "isReady";
    [SerializeField] public int ID = 0;

    private DateTime openTime;
    private DateTime startTime;
    /// <summary>
    /// Set only by CheckEgg, from whether a hatch date other than DateTime.MinValue is stored.
    /// </summary>
    public bool filled = false;

    private eWorlds worldType;
    public bool isLocked
    {
        get
        {
            // Slot 0 is never locked; any other slot counts as unlocked only once its PlayerPrefs
            // unlock key exists.
            return ID == 0 ? false : !PlayerPrefs.HasKey("UNLOCKED_ "+key);
        }
    }
    public bool isHatchable
    {
        get
        {
            // Uses UnbiasedTime rather than the system clock, and is strict, so an egg whose open
            // time equals now is not yet hatchable.
            return this.openTime < UnbiasedTime.Instance.Now();
        }
    }

    string key
    {
        get
        {
            // For example, ID 2 gives "EGGFRIEND_2", which is also the base for the "_START" and
            // "WORLD_" keys.
            return "EGGFRIEND_" + ID;
        }
    }
    public void CheckEgg()
    {
        LockedImage.gameObject.SetActive(isLocked);
        // A stored DateTime.MinValue is the empty marker that OpenEgg and ForceOpen write.
        if(DateEvents.GetDate(this.key) != DateTime.MinValue)
        {
            this.filled = true;
            this.openTime = DateEvents.GetDate(this.key);
            this.startTime = DateEvents.GetDate(this.key + "_START");
            EggImage.gameObject.SetActive(true);
            // The world is stored as its integer value and cast back here.
            this.worldType = (eWorlds)PlayerPrefs.GetInt("WORLD_" + this.key);
            TimerBar.gameObject.SetActive(true);

            EggImage.sprite = this.GetEggSprite();
            // The timer gets both ends of the incubation so it can measure the elapsed part.
            timer.EnableTimer(this.startTime, this.openTime);
        }
        else
        {
            this.filled = false;
            EggImage.gameObject.SetActive(false);
            timer.gameObject.SetActive(false);
            TimerBar.gameObject.SetActive(false);
        }
        // The background shows only while the slot is empty.
        EggBg.gameObject.SetActive(!filled);
    }
    public void FillEgg(DateTime openDate,eWorlds WorldType)
    {
        TimerBar.gameObject.SetActive(true);
        tween.PlayTween();
        // The writes must come before CheckEgg, which reads these values back to update the
        // display.
        DateEvents.UpdateDatePair(this.key, openDate);
        DateEvents.UpdateDatePair(this.key + "_START", UnbiasedTime.Instance.Now());
        PlayerPrefs.SetInt("WORLD_" + this.key, (int)WorldManager.currentWorld);
        CheckEgg();
        // The tap tutorial triggers only for slot 0 while FREE_OPEN is unset and no tutorial is
        // running.
        if(!PlayerPrefs.HasKey("FREE_OPEN") && ID == 0 && !TutorialManager.onTutorial)
        {
            TutorialManager.instance.TapItTutorial();
        }
        UserStats.AddEggnergyCount(WorldManager.currentWorld);
        CanvasManager.AddToEggnergyCount();
        EggsManager.instance.ScheduleEggs();
    }

    public void OpenEgg()
    {
        // When the egg is empty or not yet due, the tap hands this egg to the hatcher instead.
        if (filled && isHatchable)
        {
            ChichenRawData newChichen = WorldManager.GetWorldData(this.worldType).getRandomChichenData();
            // Only the hatch date is cleared here; the "_START" date stays stored.
            DateEvents.UpdateDatePair(key, DateTime.MinValue);
            Garden.instance.TryAddChichen(newChichen,this.worldType,Garden.GetRandomChichenWeight());

            this.mAnimator.SetBool(readyId, false);
            this.arrowLabel.text = LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.new_egg_hatch);
            this.TimerBar.gameObject.SetActive(true);
            this.CheckEgg();
            EggsManager.instance.ScheduleEggs();
        }
        else
        {
            this.hatcher.EnableHatcher(this);
            this.CheckEgg();
        }
    }

    /// <summary>
    /// Hatches whenever the slot is filled, skipping the time check, and clears both stored dates.
    /// </summary>
    public void ForceOpen()
    {
        if (filled)
        {
            ChichenRawData newChichen = WorldManager.GetWorldData(this.worldType).getRandomChichenData();
            DateEvents.UpdateDatePair(key, DateTime.MinValue);
            DateEvents.UpdateDatePair(key + "_START", DateTime.MinValue);
            Garden.instance.TryAddChichen(newChichen, this.worldType, Garden.GetRandomChichenWeight());
            this.CheckEgg();
            this.mAnimator.SetBool(readyId, false);
            this.arrowLabel.text = LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.new_egg_hatch);
            this.TimerBar.gameObject.SetActive(true);
            EggsManager.instance.ScheduleEggs();
        }
    }
    public Sprite GetEggSprite()
    {
        return EggsManager.instance.GetEggSprite(this.worldType);
    }

    public void OnTap()
    {
        // A tap on an unlocked empty slot does nothing; a tap on a locked slot opens the slot
        // purchaser for this ID.
        if(!this.isLocked)
        {
            if (filled)
            {
                TutorialManager.instance.DisableTapItTutorial();
                OpenEgg();
            }
        }
        else
        {
            CanvasManager.instance.EnableSlotPurchaser(this.ID);
        }

    }

    public DateTime GetOpenDate()
    {
        return DateEvents.GetDate(this.key);
    }

    public TimeSpan GetOpenSpan()
    {
        // The span goes negative once the open time has passed; for example, an open time ten
        // minutes ahead gives plus ten minutes.
        return DateEvents.GetDate(this.key) - UnbiasedTime.Instance.Now();
    }
    private void FixedUpdate()
    {
        if (filled)
        {
            this.arrowLabel.text = (isHatchable) ? LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.general_ready) : LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.general_hatch) + "<sprite=0>";
            this.mAnimator.SetBool(TimedEgg.readyId, this.isHatchable);
            if (isHatchable)
            {
                this.TimerBar.gameObject.SetActive(false);
                this.arrowLabel.transform.parent.gameObject.SetActive(true);

            }
            else if (!TutorialManager.onTutorial)
            {
                // The price is based on the remaining time. The label is shown if the coins cover
                // it or a free hatch is set, and hidden otherwise; during a tutorial its
                // visibility is left unchanged.
                int hatchPrice = Hatcher.GetHatchPrice(this.GetOpenSpan());
                if (Inventory.GetCoinCount() >= hatchPrice)
                {
                    this.arrowLabel.transform.parent.gameObject.SetActive(true);
                }
                else if (!TutorialManager.freeHatch)
                {
                    this.arrowLabel.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    this.arrowLabel.transform.parent.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // An empty slot hides both the timer bar and the label.
            this.TimerBar.gameObject.SetActive(false);
            this.arrowLabel.transform.parent.gameObject.SetActive(false);
        }
    }


}
