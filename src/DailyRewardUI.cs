/*
 * Drives the daily prize screen, where the player taps one of several eggs to win a random prize
 * of coins or gems. CheckDailyReward rolls new prize amounts once per day into PlayerPrefs and
 * toggles the popup notification. OnEnable resets the state and draws the prizes. The first tap
 * claims the daily reward. A rewarded ad can then re-enable the eggs for one more tap. Rewards are
 * paid through particle callbacks. The OnReward and firstReward flags carry state between the tap,
 * the payout and the ad step.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DailyRewardUI : MonoBehaviour
{
    [Header(" ")]
    public GameObject PrizesWindow;

    [Space]
    public CanvasGroup[] prizesGroups;
    public TextMeshProUGUI[] prizesLabels;

    [Space]
    public Button[] rewardedEggs;
    public ScaleTweener[] rewardedTweens;

    public const string key = "DAILY_R";
    public const string prizeskey = "PRIZESGIFT_";

    public static DailyRewardUI instance;

    public Button AdButton;

    int SelectedIndex;

    bool firstReward;
    bool OnReward;

    int PrizeID;
    public List<int> prizesSelector = new List<int>();

    public void CheckDailyReward()
    {
        // The prize amounts have their own daily date, separate from the claim date in key.
        // Random.Range with ints excludes the max, so prize 0 is 100–199 and prize 2 is 250–299.
        // Prize 1 is always 1 gem.
        if (DateEvents.GetDate("PRIZESGIFT_DATE") < UnbiasedTime.Instance.Now())
        {
            //give new rewards
            PlayerPrefs.SetInt(prizeskey + 0, UnityEngine.Random.Range(100,200));
            PlayerPrefs.SetInt(prizeskey + 1, 1);
            PlayerPrefs.SetInt(prizeskey + 2, UnityEngine.Random.Range(250, 300));

            DateTime newNext = UnbiasedTime.Instance.Now().AddDays(1);
            // Truncates to midnight: calling at 15:30 on one day sets the next refresh to 00:00 of
            // the following day.
            newNext = new DateTime(newNext.Year, newNext.Month, newNext.Day, 0, 0, 0);
            DateEvents.UpdateDatePair("PRIZESGIFT_DATE", newNext);
        }

        if (DateEvents.GetDate(key) < UnbiasedTime.Instance.Now())
            GamePopUps.instance.EnableNotification(eGamePopNotifications.DailyReward);
        else
            GamePopUps.instance.DisableNotification(eGamePopNotifications.DailyReward);   
    }

    public void DrawRewards()
    {
        prizesLabels[0].text = PlayerPrefs.GetInt(prizeskey + 0).ToString();
        prizesLabels[1].text = PlayerPrefs.GetInt(prizeskey + 1).ToString();
        prizesLabels[2].text = PlayerPrefs.GetInt(prizeskey + 2).ToString(); ;

        prizesGroups[0].alpha = 1f;
        prizesGroups[1].alpha = 1f;
        prizesGroups[2].alpha = 1f;

        AddPrizesToSelector();
    }

    public void AddPrizesToSelector()
    {
        prizesSelector.Clear();
        prizesSelector.Add(0);
        prizesSelector.Add(1);
        prizesSelector.Add(2);
    }

    public void OnEnable()
    {
        AdButton.gameObject.SetActive(false);
        firstReward = false;
        OnReward = false;
        for (int i = 0; i < rewardedEggs.Length; i++)
        {
            rewardedEggs[i].gameObject.SetActive(true);
            rewardedEggs[i].interactable = true;
        }

        DrawRewards();
    }

    public void EggTaped(int index)
    {
        // Ignores taps while a payout animation is still running. TriggerCoinsReward or
        // TriggerAddLastGem clears the flag.
        if (OnReward) return;

        if (!firstReward)
        {
            ClaimFirstReward(index);
        }
        else
        {
            ClaimAdReward(index);
        }
    }

    /// <summary>
    /// Does nothing unless the claim date has passed. It then locks all eggs, pays out and moves
    /// the claim date to the next midnight.
    /// </summary>
    public void ClaimFirstReward(int index)
    {
        if (DateEvents.GetDate(key) < UnbiasedTime.Instance.Now())
        {
            PrizesWindow.SetActive(false);

            GamePopUps.instance.DisableNotification(eGamePopNotifications.DailyReward);

            for (int i = 0; i < rewardedEggs.Length; i++)
            {
                rewardedEggs[i].interactable = false;
            }

            GiveCash(index);
            ScheduleNextReward();
        }
    }

    /// <summary>
    /// Reached only after firstReward is set and RewardSpawn has re-enabled the eggs. It does not
    /// check or move the daily date.
    /// </summary>
    public void ClaimAdReward(int index)
    {
        for (int i = 0; i < rewardedEggs.Length; i++)
        {
            rewardedEggs[i].interactable = false;
        }

        GiveCash(index);
        PrizesWindow.SetActive(false);

        Debug.Log("Added coins, close after reward finish");
    }

    /// <summary>
    /// The button is hidden as soon as the ad starts. RewardSpawn runs as the completion callback
    /// and unlocks the eggs again.
    /// </summary>
    public void TryTriggerAdReward()
    {
        if (AdsManager.instance.isAdReady)
        {
            AdsManager.instance.ShowRewardedAd(RewardSpawn);
            AdButton.gameObject.SetActive(false);
        }
    }

    public void RewardSpawn()
    {
        for (int i = 0; i < rewardedEggs.Length; i++)
        {
            rewardedEggs[i].interactable = true;
        }
        PrizesWindow.SetActive(true);
        AdButton.gameObject.SetActive(false);
    }

    private void ScheduleNextReward()
    {
        DateTime newNext = UnbiasedTime.Instance.Now().AddDays(1);
        newNext = new DateTime(newNext.Year, newNext.Month, newNext.Day, 0, 0, 0);
        DateEvents.UpdateDatePair(key, newNext);
        NotificationsState.ScheduleDailyRewardNotification();
    }

    /// <summary>
    /// The tapped egg is stored in SelectedIndex for the callbacks. The prize shown is chosen at
    /// random from prizesSelector, so the egg position does not pick the prize.
    /// </summary>
    public void GiveCash(int index)
    {
        SelectedIndex = index;
        PrizeID = prizesSelector[UnityEngine.Random.Range(0, prizesSelector.Count)];

        OnReward = true;

        rewardedTweens[SelectedIndex].PlayTween();

        // Coin prizes fly 10 particles. With the selector filled as 0,1,2, the gem branch passes
        // prizesSelector[1] = 1 as the particle count, so one gem particle is spawned.
        if(PrizeID != 1)
            ParticleManager.instance.SpawnBunch(10, rewardedEggs[index].transform.position, ParticleManager.instance.ParticleSprites[0], ParticleManager.eParticleTarget.coins, .1f, TriggerCoinsReward, TriggerSingleCoin, null);
        else
            ParticleManager.instance.SpawnBunch(prizesSelector[PrizeID], rewardedEggs[index].transform.position, ParticleManager.instance.ParticleSprites[1], ParticleManager.eParticleTarget.gems, .1f, TriggerAddLastGem, TriggerSingleGem, null);

        // Dims the won prize's group so it reads as taken.
        prizesGroups[PrizeID].alpha = .7f;

        Debug.Log(PrizeID);
    }

    void TriggerSingleCoin()
    {
        Inventory.AddCoins(1);
        SoundManager.PlayRandomCoinSound(); rewardedTweens[SelectedIndex].PlayTween();
    }

    void TriggerSingleGem()
    {
        Inventory.AddGem(1);
        SoundManager.PlayRandomGemSound(); rewardedTweens[SelectedIndex].PlayTween();
    }

    void TriggerAddLastGem()
    {
        Inventory.AddGem(1);
        SoundManager.PlayRandomGemSound();

        rewardedEggs[SelectedIndex].interactable = false;
        rewardedEggs[SelectedIndex].gameObject.SetActive(false);
        SoundManager.PlayRandomCoinSound();
        if (AdsManager.instance.isAdReady && !firstReward)
        {
            AdButton.gameObject.SetActive(true);
        }
        firstReward = true;
        OnReward = false;
    }

    void TriggerCoinsReward()
    {
        // Pays the stored amount minus 9. For example, a stored prize of 150 adds 141 coins here.
        Inventory.AddCoins(PlayerPrefs.GetInt(prizeskey + prizesSelector[PrizeID]) - 9);

        rewardedEggs[SelectedIndex].interactable = false;
        rewardedEggs[SelectedIndex].gameObject.SetActive(false);
        SoundManager.PlayRandomCoinSound();
        // The ad offer appears only after the first payout, and only if an ad is ready. Setting
        // firstReward afterwards routes the next tap to ClaimAdReward.
        if (AdsManager.instance.isAdReady && !firstReward)
        {
            AdButton.gameObject.SetActive(true);
        }
        firstReward = true;
        OnReward = false;
    }
}
