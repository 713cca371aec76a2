/*
 * Manages the timed egg slots under eggsNode. Start collects them and checks each one. Eggs fill
 * either the first free unlocked slot or a given index, with an opening time. Each fill bumps a
 * PlayerPrefs travel count, and that count picks the next delay row from the EggTimer table.
 * ScheduleEggs sets one notification per filled egg.
 */
using UnityEngine;
using System;

public class EggsManager : MonoBehaviour {
    public Sprite[] worldEggs;

	public  TimedEgg[] eggs;
	public Transform eggsNode;
	public static EggsManager instance;
    public Sprite EggSprite;

    public bool areSlotsPurchased {
        get {
            // An unlocked-slot count of 4 or more counts as purchased.
            return PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT") >= 4;
        }
    }

    public bool areSlotsFilled {
        get {
            for (int i = 0; i < eggs.Length; i++) {
                // Locked slots are ignored, so this is true when every unlocked slot is filled, or
                // when there are no unlocked slots.
                if (!eggs[i].isLocked && !eggs[i].filled) {
                    return false;
                }
            }

            return true;
        }
    }

    public int TravelCount {
        get {
            return PlayerPrefs.GetInt("CAT_TRAVEL_COUNT");
        }
    }


	void Start () {
		// The true argument includes inactive children.
		eggs = eggsNode.GetComponentsInChildren<TimedEgg> (true);
		instance = this;
		CheckEggs ();
	}

	public void CallAddEgg(eWorlds world){
        AddEgg(WorldManager.currentWorld, GetNextEggDate());
        UserStats.ResetEggnergy();
	}

    public DateTime GetNextEggDate() {
        // The travel count picks the row. Past the end, it uses one of the last two rows: Range(1,
        // 3) yields 1 or 2, so with 10 rows the index becomes 9 or 8.
        int index = TravelCount;
        if (index >= Google2u.EggTimer.Instance.Rows.Count) {
            index = Google2u.EggTimer.Instance.Rows.Count - UnityEngine.Random.Range(1, 3);
        }
        // A "sec" time type adds the delay as seconds; any other type adds it as minutes.
        if (Google2u.EggTimer.Instance.Rows[index]._TimeType == "sec") {
            return UnbiasedTime.Instance.Now().AddSeconds(Google2u.EggTimer.Instance.Rows[index]._Delay);
        } else {
            return UnbiasedTime.Instance.Now().AddMinutes(Google2u.EggTimer.Instance.Rows[index]._Delay);
        }
    }

    public void AddEggAtIndex(eWorlds eggWorld, int Index) {
        if (eggs == null || eggs.Length == 0) {
            // This fallback finds active children only.
            eggs = eggsNode.GetComponentsInChildren<TimedEgg>();
        }
        eggs[Index].FillEgg(GetNextEggDate(), eggWorld);
        AddToTravelCount();
        CanvasManager.instance.EnableMiniGameTutorial();
    }

	public void AddEgg(eWorlds eggWorld, DateTime openTime){
		if (eggs == null || eggs.Length == 0) {
			eggs = eggsNode.GetComponentsInChildren<TimedEgg>();
		}
		
		for (int eggIndex = 0; eggIndex < eggs.Length; eggIndex++) {
			if (eggs [eggIndex].isLocked == false && eggs[eggIndex].filled == false) {
				eggs[eggIndex].FillEgg(openTime, eggWorld);
                AddToTravelCount();
				// Only the first free unlocked slot is filled. If none is free, nothing happens
				// and the travel count stays the same.
				break;
			}
		}
	}

    public void AddToTravelCount() {
        PlayerPrefs.SetInt("CAT_TRAVEL_COUNT", TravelCount + 1);
    }

	public void CheckEggs(){
		for (int i = 0; i < eggs.Length; i++) {
			eggs[i].CheckEgg();
		}
	}

	public void FakeOpenEgg(){
        // Skips the slots and timer: it adds a random chichen of the current world to the garden
        // directly.
        UserStats.AddEggnergyCount(WorldManager.currentWorld);
        CanvasManager.AddToEggnergyCount();
        var gData = WorldManager.GetWorldData(WorldManager.currentWorld).getRandomChichenData();
        Garden.instance.TryAddChichen(gData, WorldManager.currentWorld, Garden.GetRandomChichenWeight());
        UserStats.ResetEggnergy();
	}

	public int GetNextLockedSlotID(){
        // Returns the ID of the first locked slot in array order. It returns -1 when no slot is
        // locked or once the slots are purchased.
        if (!areSlotsPurchased) {
            for (int i = 0; i < eggs.Length; i++) {
                if (eggs[i].isLocked) {
                    return eggs[i].ID;
                }
            }
            return -1;
        } else {
            return -1;
        }
	}

    public Sprite GetEggSprite(eWorlds world) {
        return worldEggs[(int)world];
    }

	public TimedEgg GetEggAtIndex(int Index){
		return eggs [Index];
	}
    public void ScheduleEggs() {
        // Clears first, so rescheduling leaves one notification per filled egg.
        NotificationsState.ClearActiveNotification();
        for (int i = 0; i < eggs.Length; i++) {
            if (eggs[i].filled) {
                NotificationsState.ScheduleMainNotification("Egg Ready!", "This egg is ready", eggs[i].GetOpenDate());
            }
        }
    }
	
}
