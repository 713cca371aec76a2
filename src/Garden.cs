/*
 * Runs the creature garden scene: it keeps a per-world, per-side roster of creatures in
 * PlayerPrefs slots and shows the current world and side as ChichenController objects taken from
 * ChichenPool. Slot keys join a field prefix, the world, the slot index and
 * WorldSelector.getSideKey, and the count stored under POPULATION_ tells how many slots are in
 * use. New creatures go through TryAddChichen, which records the pending creature in static fields
 * and opens a popup whose callback adds it directly, replaces a slot or lets the player choose a
 * side. Deletion shifts later slots down and respawns the visible garden, and static events tell
 * other components when the garden changes.
 */
using System;
using System.Collections.Generic; 
using UnityEngine;

public class Garden : MonoBehaviour
{	
	/// <summary>
	/// Prefix of the stored creature count for the current world; callers append the side key,
	/// giving the same key that GetTargetWorldPopulation and SaveChichenToOtherWorld build by hand.
	/// </summary>
	private string GardenKey {get {return "POPULATION_"+WorldManager.currentWorld;}}

	/// <summary>
	/// Stored count for the current world and side, capped at 14: a stored 20 reads as 14, a stored
	/// 5 as 5, and a missing key as 0.
	/// </summary>
	public int population {
		get {
			if (PlayerPrefs.GetInt(GardenKey+WorldSelector.getSideKey(WorldManager.currentSide)) < 14)
				return PlayerPrefs.GetInt(GardenKey+WorldSelector.getSideKey(WorldManager.currentSide));
			return 14;
		}
	}

	/// <summary>
	/// Set in Start; TryAddChichen calls through it.
	/// </summary>
	public static Garden instance = null;
	public delegate void GardenEvent();
	/// <summary>
	/// Each event is raised only after a null check, so no subscriber is required.
	/// </summary>
	public static event GardenEvent GardenClosed;
	public static event GardenEvent ChichenAdded;
	public static event GardenEvent GardenChanged;
	public static event GardenEvent ForceDespawnObjects;
	
	
	public Transform target;
	public Transform spawner;
	private Transform[] _targets;
	private Transform[] _spawners;
	private Transform[] _homeTargets;

	public Transform homeTargetsNode;
	public Transform shareTargetNode;
	private Transform[] _shareTargets;

	public Transform SettingNode;

	/// <summary>
	/// Pending creature state written by TryAddChichen; InvokeCallback and InvokeSideSelector pass
	/// it to the selector, and ForceAddToSide reuses switchName and switchDescription.
	/// </summary>
	public static ChichenRawData dataToSwitch;
	public static eWorlds worldToSwitch;
	public static int switchName;
	public static int[] switchDescription;

	/// <summary>
	/// Creature and world of the latest TryAddChichen, read by the popup callbacks to choose
	/// between the log viewer and the share button, so those callbacks need TryAddChichen to have
	/// run first.
	/// </summary>
	private static ChichenRawData lastChichenUnlocked;
	private static eWorlds lastChichenWorld;
	/// <summary>
	/// Both collections hold the same live creatures; the dictionary is keyed by Unity instance id,
	/// and slot positions elsewhere are found by counting its entries in enumeration order.
	/// </summary>
	public Dictionary<int, ChichenController> spawnedChichens = new Dictionary<int, ChichenController>();
	public List<ChichenController> spawnedChichensList = new List<ChichenController>();
	/// <summary>
	/// Filled on first access, or again while empty, from every Transform under the node, including
	/// the node itself and inactive children because of the true argument.
	/// </summary>
	public Transform [] targets {
				get {
					if (_targets == null || _targets.Length==0) {
						_targets = target.GetComponentsInChildren<Transform> (true);
					}
					return _targets;
				}
			}
	public Transform[] homeTargets {
				get {
					if (_homeTargets == null || _homeTargets.Length==0) {
						_homeTargets = homeTargetsNode.GetComponentsInChildren<Transform> (true);
					}
					return _homeTargets;
				}
			}
	public Transform[] shareTargets {
				get {
					if (_shareTargets == null || _shareTargets.Length==0) {
						_shareTargets = shareTargetNode.GetComponentsInChildren<Transform> (true);
					}
					return _shareTargets;
				}
			}
	Transform [] spawners {
				get {
					if (_spawners == null || _spawners.Length==0) {
						_spawners = spawner.GetComponentsInChildren<Transform> (true);
					}
					return _spawners;
				}
			}
	
	private GameObject settingData;
	
	// To change the scale of a chichen on the B/D
	private float scaleToChange = 1;

	/// <summary>
	/// Publishes the instance before loading so code reached from LoadChichenGarden or the tutorial
	/// can use Garden.instance; Forest is the starting world.
	/// </summary>
	private void Start() {
		instance = this;

		if (!TutorialManager.onTutorial)
		    LoadChichenGarden(eWorlds.Forest);
		else
			LoadTutorial();
		
		ChichenPool.PremakeChichens();
		WorldManager.LoadData();
	}

	public void LoadTutorial() {
		LoadSetting(eWorlds.Forest);
		DespawnChichens();
		TutorialManager.instance.StartStepTutorial();
	}

	/// <summary>
	/// population and the saved slots are read for WorldManager.currentWorld and the current side,
	/// not for the world argument, so they match it only when it is already current. An empty
	/// unlocked garden gets one starter creature: side B spawns the level's first creature at the
	/// origin with a random name, while side A routes it through TryAddChichen and its popup. A
	/// locked world only shows the purchaser.
	/// </summary>
	public void LoadChichenGarden(eWorlds world) {

        // Raised before the old setting and creatures are removed.
        if (GardenClosed != null)
            GardenClosed();
        
        LoadSetting(world);
		DespawnChichens();

		if(WorldManager.isWorldUnlocked(world, eWorldSide.A))
		{
			CanvasManager.instance.DisableGardenPurchaser();

			if(population==0)
			{
				if(WorldSelector.currentSide == eWorldSide.B)
				{

					// Integer Random.Range excludes its upper bound, so with 50 names this picks 0
					// to 48.
					int nameInt = UnityEngine.Random.Range  (0, Google2u.Names.Instance.rowNames.Length - 1);
					int[] descriptions = GetDescriptions();
					
					SpawnFirstChichen(Vector3.zero, nameInt, descriptions, WorldSelector.currentSide);
				}
				else
				{

					TryAddChichen(WorldManager.currentWorldData.chichensOnLevel[0], world, GetRandomChichenWeight());
				}
			}
			else
			{

				// Respawns each stored slot in order; SpawnSavedChichen stops adding once 12 are
				// live.
				for(int i = 0; i< population;i++)	
				{
					SpawnSavedChichen(i);
				}
			}
		}
		else
		{
			CanvasManager.instance.EnableGardenPurchaser();
		}
		
		UserStats.UpdateStaminaLabels();
		if (GardenChanged!=null)
			GardenChanged();
	}

	private void LoadSetting(eWorlds world)
	{
		// Only the first child is removed, and Destroy is deferred until after the current Update
		// loop, so during this call the old child still sits under SettingNode.
		if(SettingNode.childCount>0)
			Destroy(SettingNode.GetChild(0).gameObject);
		
		Debug.Log("RoomSets/Setting_"+world.ToString());
		// The prefab path is RoomSets/Setting_ plus the enum name, for example
		// RoomSets/Setting_Forest; a missing prefab leaves settingData null and Instantiate
		// throws.
		settingData = Resources.Load("RoomSets/Setting_"+world.ToString()) as GameObject;

		GameObject newSetting = GameObject.Instantiate(settingData);
		newSetting.transform.SetParent(SettingNode);
	}

	public void DespawnChichens() {

        // Creatures go back to the pool first; the collections are cleared only after the loop
        // because changing a dictionary while enumerating it throws.
        foreach (KeyValuePair<int, ChichenController> pair in spawnedChichens)
            RemoveChichen(pair.Value);

        spawnedChichens.Clear();
		spawnedChichensList.Clear();
	}
	
	/// <summary>
	/// Rebuilds one creature from slot index of the current world and side. Scale and descriptions
	/// are generated and saved when missing, so the slot looks the same on later loads; type and
	/// name have no such fallback, so a missing key reads as 0.
	/// </summary>
	public void SpawnSavedChichen(int index) {

		// At most 12 live creatures; further calls do nothing.
		if (spawnedChichens.Count < 12) {

			ChichenController toSpawn = ChichenPool.GetChichenObject();
			toSpawn.targetNode = GetRandomTransform(targets);
            

			if (!PlayerPrefs.HasKey("GARDEN_CHICHEN_SCALE_NAME_"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(WorldManager.currentSide)))
				PlayerPrefs.SetFloat("GARDEN_CHICHEN_SCALE_NAME_"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(WorldManager.currentSide), GetRandomChichenWeight() );

			
			if (!PlayerPrefs.HasKey("GARDEN_CHICHEN_DESCRIPTION"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(WorldManager.currentSide)))
			{
				PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(WorldManager.currentSide) , UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1) );
				PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+WorldManager.currentWorld+"_"+ index+"_1"+WorldSelector.getSideKey(WorldManager.currentSide) , UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1) );
				PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+WorldManager.currentWorld+"_"+ index+"_2"+WorldSelector.getSideKey(WorldManager.currentSide) , UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1) );
			}
			toSpawn.transform.localScale = Vector3.one * PlayerPrefs.GetFloat("GARDEN_CHICHEN_SCALE_NAME_"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(WorldManager.currentSide));

			toSpawn.chichenName = GetNameAtIndex(PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_"+WorldManager.currentWorld+"_"+index+WorldSelector.getSideKey(WorldManager.currentSide)));
			toSpawn.InjectSpriterData(WorldManager.currentWorldData.GetDataByUniqueId(PlayerPrefs.GetInt("GARDEN_CHICHEN_"+WorldManager.currentWorld+"_"+index+WorldSelector.getSideKey(WorldManager.currentSide))), spawnedChichens.Count);
			
			// Integer Random.Range(-2, 2) gives -2 to 1, so the offset spans a 4 by 4 grid of
			// whole units around a random spawner.
			toSpawn.transform.position = (GetRandomTransform(spawners).position + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), 0));
			// InjectSpriterData received Count before this add, so each creature gets its
			// zero-based order.
			spawnedChichens.Add(toSpawn.GetInstanceID(), toSpawn);
			spawnedChichensList.Add(toSpawn);
		}
	}
	
	/// <summary>
	/// Adds a creature of random type at a fixed position into the next free slot. SaveChichenData
	/// must run before the name is read back, and the count is raised last because population is
	/// the slot index in both steps. GardenChanged and the share button fire even when the limit
	/// blocks the spawn.
	/// </summary>
	public void SpawnNewChichen(Vector3 forcedPosition, int nameID, int[] Descriptions, float Scale, eWorldSide side) {
		if (spawnedChichens.Count < WorldManager.WorldsPopulationLimit) {
			ChichenController toSpawn = ChichenPool.GetChichenObject();
			toSpawn.targetNode = GetRandomTransform(targets);
			toSpawn.InjectSpriterData(WorldManager.currentWorldData.getRandomChichenData(), spawnedChichens.Count);
			toSpawn.transform.position = forcedPosition;
			toSpawn.transform.localScale = Vector3.one * Scale;
			spawnedChichens.Add(toSpawn.GetInstanceID(), toSpawn);
			spawnedChichensList.Add(toSpawn);
			
			SaveChichenData(population, toSpawn.data.UniqueId, nameID, Scale, Descriptions, WorldManager.currentWorld, side);
			
			toSpawn.chichenName = GetNameAtIndex(PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_"+WorldManager.currentWorld+"_"+population+WorldSelector.getSideKey(side)));
			
			PlayerPrefs.SetInt(GardenKey+WorldSelector.getSideKey(side), population+1);
		}
		if (GardenChanged!=null)
			GardenChanged();
		
		CanvasManager.instance.shareButton.EnableTrigger();
		
	}
	/// <summary>
	/// Like SpawnNewChichen but with the level's first creature type and scale 1, and it raises
	/// ChichenAdded instead of GardenChanged.
	/// </summary>
	public void SpawnFirstChichen(Vector3 forcedPosition, int nameID, int[] Descriptions, eWorldSide side) {
		if (spawnedChichens.Count < WorldManager.WorldsPopulationLimit) {
			ChichenController toSpawn = ChichenPool.GetChichenObject();
			toSpawn.targetNode = GetRandomTransform(targets);
			toSpawn.InjectSpriterData(WorldManager.currentWorldData.chichensOnLevel[0], spawnedChichens.Count);
			toSpawn.transform.position = forcedPosition;
			toSpawn.transform.localScale =  Vector3.one;
			spawnedChichens.Add(toSpawn.GetInstanceID(), toSpawn);
			spawnedChichensList.Add(toSpawn);
			
			SaveChichenData(population, toSpawn.data.UniqueId, nameID, 1, Descriptions, WorldManager.currentWorld, side);
			
			toSpawn.chichenName = GetNameAtIndex(PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_"+WorldManager.currentWorld+"_"+population+WorldSelector.getSideKey(side)));

			PlayerPrefs.SetInt(GardenKey+ WorldSelector.getSideKey(side), population+1);
			
			if (Garden.ChichenAdded!=null)
				Garden.ChichenAdded();
			
		}
	}
	
	/// <summary>
	/// Adds without any population check, at a random spawner with the same offset as
	/// SpawnSavedChichen, and stores the creature in the slot after the current side's count.
	/// </summary>
	public void SpawnNewChichenToGarden(ChichenRawData data, int NameId, float Scale, int[] Descriptions, eWorldSide side) {

		ChichenController toSpawn = ChichenPool.GetChichenObject();
		toSpawn.targetNode = GetRandomTransform(targets);
		toSpawn.InjectSpriterData(data, spawnedChichens.Count);
		toSpawn.transform.position = GetRandomTransform(spawners).position + new Vector3 (UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2),0);
		toSpawn.transform.localScale = Vector3.one * Scale;
		spawnedChichens.Add(toSpawn.GetInstanceID(), toSpawn);
		spawnedChichensList.Add(toSpawn);
		
		SaveChichenData(population, toSpawn.data.UniqueId, NameId, Scale, Descriptions, WorldManager.currentWorld, side);
		
		toSpawn.chichenName = GetNameAtIndex(PlayerPrefs.GetInt("GARDEN_CHICHEN_NAME_"+WorldManager.currentWorld+"_"+population+WorldSelector.getSideKey(side)));
		
		PlayerPrefs.SetInt(GardenKey+WorldSelector.getSideKey(side), population+1);
		
		if (GardenChanged!=null)
			GardenChanged();
		
	}
	/// <summary>
	/// Writes six keys for one slot and clears its custom name; the population count and hat are
	/// left alone. Descriptions needs at least three entries.
	/// </summary>
	public void SaveChichenData(int index,int ChichenTypeId, int NameID, float Scale, int[] Descriptions, eWorlds world, eWorldSide side)
	{
		PalsWindow.DeleteCustomName(index, world, side);

		PlayerPrefs.SetInt("GARDEN_CHICHEN_"+world+"_"+index+WorldSelector.getSideKey(side), ChichenTypeId);
		PlayerPrefs.SetInt("GARDEN_CHICHEN_NAME_"+world+"_"+index+WorldSelector.getSideKey(side), NameID);
		PlayerPrefs.SetFloat("GARDEN_CHICHEN_SCALE_NAME_"+world+"_"+ index+WorldSelector.getSideKey(side), Scale);
		PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+WorldSelector.getSideKey(side), Descriptions[0]);
		PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+"_1"+WorldSelector.getSideKey(side), Descriptions[1]);
		PlayerPrefs.SetInt("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+"_2"+WorldSelector.getSideKey(side), Descriptions[2]);

		// Every save, including the slot shifts done during deletion, raises the Party menu alert.
		CanvasManager.instance.EnableAlert(eMenuAlerts.Party);
	}
	
	/// <summary>
	/// Removes every key of a slot, plus its custom name and hat, and resets its rarity. The
	/// population count is not changed here.
	/// </summary>
	public void DeleteDataAtIndex (int index, eWorlds world, eWorldSide side)
	{	
		PalsWindow.DeleteCustomName(index, world, side);

		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_"+world+"_"+index+ WorldSelector.getSideKey(side));
		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_NAME_"+world+"_"+index+WorldSelector.getSideKey(side));
		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_SCALE_NAME_"+world+"_"+ index+WorldSelector.getSideKey(side));
		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+WorldSelector.getSideKey(side));
		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+"_1"+WorldSelector.getSideKey(side));
		PlayerPrefs.DeleteKey("GARDEN_CHICHEN_DESCRIPTION"+world+"_"+ index+"_2"+WorldSelector.getSideKey(side));
		
		ClothingManager.instance.ClearChichenHat(index, world, side);
		ChichenRawData.SetRarity(index, world, side, eChichenRarity.common);
	}
	
	/// <summary>
	/// Entry point for a newly earned creature. It picks a name and three distinct descriptions,
	/// records them in the static fields, and shows the popup with one of three callbacks: with
	/// side B unlocked, InvokeSideSelector lets the player pick a side; with side A full,
	/// InvokeCallback opens the replacement selector; otherwise the creature is stored at once and
	/// AfterNormalBFDCallback follows.
	/// </summary>
	public void TryAddChichen (ChichenRawData data, eWorlds world, float Scale)
	{
		lastChichenUnlocked = data;
		lastChichenWorld = world;
		
		// Unlike the description rolls, the upper bound here is the row count, so every name index
		// can come up.
		switchName = UnityEngine.Random.Range(0, Google2u.Names.Instance.rowNames.Length);
		switchDescription = GetDescriptions();
		
		worldToSwitch = world;
		dataToSwitch = data;
		
		string weigth = Feeder.GetFakeWeigth(Scale);
		
		if(WorldSelector.instance.IsSideUnlocked(world, eWorldSide.B))
		{
			scaleToChange = Scale;
			CanvasManager.instance.EnableBFD(world, data, GetNameAtIndex(switchName), InvokeSideSelector, weigth, GetDescriptionAtIndex(switchDescription[0]), GetDescriptionAtIndex(switchDescription[1]),GetDescriptionAtIndex(switchDescription[2]));
		}
		else
		{
			if(GetTargetWorldPopulation(world, eWorldSide.A)>=WorldManager.WorldsPopulationLimit)
			{

				scaleToChange = Scale;
				CanvasManager.instance.EnableBFD(world, data, GetNameAtIndex(switchName), InvokeCallback, weigth, GetDescriptionAtIndex(switchDescription[0]), GetDescriptionAtIndex(switchDescription[1]),GetDescriptionAtIndex(switchDescription[2]));
			}
			else
			{

				// The live garden is only touched for the current world; other worlds are written
				// straight to their stored slots.
				if(world == WorldManager.currentWorld)
				{
					
					instance.SpawnNewChichenToGarden(data, switchName, Scale, switchDescription, eWorldSide.A);
				}
				else
				{
					
					SaveChichenToOtherWorld(data, world, switchName, Scale, switchDescription, eWorldSide.A);
				}
				
				
				CanvasManager.instance.EnableBFD(world, data, GetNameAtIndex(switchName), AfterNormalBFDCallback, weigth, GetDescriptionAtIndex(switchDescription[0]), GetDescriptionAtIndex(switchDescription[1]),GetDescriptionAtIndex(switchDescription[2]));
				
				if (Garden.ChichenAdded!=null)
					Garden.ChichenAdded();
			}
			
			// End-of-world tutorials are checked only when side B is still locked.
			TryEnableSpawnWorldEndTutorials(world, data.UniqueId);
		}
	}
	
	/// <summary>
	/// Completes a side choice made in the popup. The creature is spawned live only when both world
	/// and side are current; otherwise it is written to that world's stored slots. Name and
	/// descriptions come from the static fields set by TryAddChichen.
	/// </summary>
	public void ForceAddToSide(ChichenRawData data, int NameId, float Scale, int[] Descriptions, eWorldSide side, eWorlds worldToAdd)
	{
		if(worldToAdd == WorldManager.currentWorld && side == WorldSelector.currentSide)
		{
			
			SpawnNewChichenToGarden(data, switchName, Scale, switchDescription, side);
		}
		else	
		{
			SaveChichenToOtherWorld(data, worldToAdd, switchName, Scale, switchDescription, side);
		}
		
		// Same follow-up as AfterNormalBFDCallback: a first-time creature opens the log viewer and
		// is reported, otherwise the share button is armed when the player is viewing that world.
		if(!ChichenLog.isChichenUnlocked(lastChichenUnlocked.UniqueId))
		{
			
			CanvasManager.instance.chichenLog.wasLastWindow = true;
			CanvasManager.instance.chichenLog.EnableViewerWBFD(lastChichenWorld, lastChichenUnlocked);
			
			ChichenLog.ReportChichen(lastChichenUnlocked);
		}
		else
		{
	
			if(lastChichenWorld == WorldSelector.currentWorld)
			{
				CanvasManager.instance.shareButton.EnableTrigger();
			}
		}
	}
	
	/// <summary>
	/// Returns three different description indices by rerolling clashes. Each roll picks 0 to
	/// Length - 2, so at least four rows are needed; with fewer than three possible values the
	/// loops never end. Example with 10 rows: rolls of 3 and 3 reroll the second until it differs
	/// from 3.
	/// </summary>
	private int[]  GetDescriptions()
	{
		int[] Descriptions = new int[3];
		
		Descriptions[0] = UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1);
		Descriptions[1] = UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1);
		
		while(Descriptions[0] == Descriptions[1])
			Descriptions[1] = UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1);
		
		Descriptions[2] = UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1);
		
		while(Descriptions[0] == Descriptions[2] || Descriptions[1] == Descriptions[2])
			Descriptions[2] = UnityEngine.Random.Range(0, Google2u.Descriptions.Instance.rowNames.Length - 1);
		
		
		return Descriptions;
	}
	
	private void TryEnableSpawnWorldEndTutorials(eWorlds world, int UniqueID)
	{
		// The half-discount tutorial appears once side A reaches the population limit, and the
		// log-full tutorial once WorldManager reports the world finished.
		if(WorldManager.GetWorldPopulation(world, eWorldSide.A)>=WorldManager.WorldsPopulationLimit)
		{
			TutorialManager.instance.EnableHalfDiscountTutorial(world);
		}
		if(WorldManager.isWorldFinished(world))
		{
			TutorialManager.instance.EnableLogFullTutorial(world);
		}
	}
	
	public void AfterNormalBFDCallback()
	{
		// A creature type seen for the first time opens the log viewer, marked as the last window,
		// and is reported to ChichenLog.
		if(!ChichenLog.isChichenUnlocked(lastChichenUnlocked.UniqueId))
		{
			CanvasManager.instance.chichenLog.wasLastWindow = true;
			CanvasManager.instance.chichenLog.EnableViewerWBFD(lastChichenWorld, lastChichenUnlocked);
			
			ChichenLog.ReportChichen(lastChichenUnlocked);
		}
		else
		{
			
			if(lastChichenWorld == WorldSelector.currentWorld)
			{
				CanvasManager.instance.shareButton.EnableTrigger();
			}
		}
	}
	
	/// <summary>
	/// Used when side A is full: the log viewer for a new type opens first, then the selector for
	/// replacing a slot with the pending creature.
	/// </summary>
	public void InvokeCallback()
	{
		
		CallNewChichenBFD();
		CanvasManager.instance.ChichenChanger.EnableSelector(worldToSwitch, dataToSwitch, switchName, scaleToChange, switchDescription);
		
	}
	
	/// <summary>
	/// Used when side B is unlocked: same as InvokeCallback, but opens the selector that offers
	/// both sides.
	/// </summary>
	public void InvokeSideSelector()
	{
		CallNewChichenBFD();
		CanvasManager.instance.ChichenChanger.EnableDualSelector(worldToSwitch, dataToSwitch, switchName, scaleToChange, switchDescription);
	}
	
	public void CallNewChichenBFD(bool wasLastWindow = false)
	{
		if(!ChichenLog.isChichenUnlocked(lastChichenUnlocked.UniqueId))
		{
       		CanvasManager.instance.chichenLog.wasLastWindow = wasLastWindow;
			CanvasManager.instance.chichenLog.EnableViewerWBFD(lastChichenWorld, lastChichenUnlocked);
			
			ChichenLog.ReportChichen(lastChichenUnlocked);
		}
	}
	
	/// <summary>
	/// Overwrites an existing slot. The live creature's weight is rerolled, its feed progress and
	/// hat are cleared, and its rarity resets to common. Only the visible creature of the current
	/// world and side is refreshed.
	/// </summary>
	public void SwapChichen(eWorlds world, int index,int nameID, ChichenRawData data, float Scale, int[] Descriptions, eWorldSide side)
	{
		// Saves scaleToChange from the last TryAddChichen; when the slot is found among the live
		// creatures it is overwritten below with a fresh weight.
		SaveChichenData(index, data.UniqueId, nameID, scaleToChange, Descriptions, world, side);

		if(world == WorldManager.currentWorld)
		{
			int currentPos = 0;
			// The slot is located by counting dictionary entries in enumeration order; if the
			// world is not current or index is past the live count, nothing below runs, so rarity,
			// hat and feed progress keep their values.
			foreach (KeyValuePair<int, ChichenController> pair in spawnedChichens) 
			{

				if(currentPos == index)
				{
					Feeder.instance.ClearChichenFeedProgress(currentPos, world, side);
					// The weight is rerolled for either side, but only a creature on the current
					// side is redrawn.
					PlayerPrefs.SetFloat("GARDEN_CHICHEN_SCALE_NAME_"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(side), GetRandomChichenWeight() );					
					// The creatures shown belong to the current side.
					if(side == WorldManager.currentSide)
					{
						pair.Value.InjectSpriterData(data, currentPos);
						pair.Value.transform.position = spawners[UnityEngine.Random.Range(0, spawners.Length)].position;
						pair.Value.transform.localScale = Vector3.one * PlayerPrefs.GetFloat("GARDEN_CHICHEN_SCALE_NAME_"+WorldManager.currentWorld+"_"+ index+WorldSelector.getSideKey(side));
					}
					ChichenRawData.SetRarity(index, world, side, eChichenRarity.common);	
					ClothingManager.instance.ClearChichenHat(index, world, side);				
					return;
				}
				
				currentPos = currentPos+1;
			}
		}
	}
	
	/// <summary>
	/// Removes slot Index by moving each later slot down one and deleting the last. Example with 4
	/// creatures and Index 1: slot 2 is copied to 1, slot 3 to 2, slot 3's keys are deleted, and
	/// the count becomes 3. With one or no creature nothing happens.
	/// </summary>
	public void DeleteChichenAtIndex (int Index, eWorlds world, eWorldSide side)
	{
		int targetWorldPopulation = WorldManager.GetWorldPopulation(world, side);
		
		if(targetWorldPopulation > 1)
		{
			
			if(Index != (targetWorldPopulation-1))
			{
				
				for(int i = Index+1; i< targetWorldPopulation; i++)
				{
					int[] Descriptions = new int[3];
					
					Descriptions[0]  = PalsWindow.GetPalRawDescription(i, world, 0, side);
					Descriptions[1]  = PalsWindow.GetPalRawDescription(i, world, 1, side);
					Descriptions[2]  = PalsWindow.GetPalRawDescription(i, world, 2, side);
					
					PalsWindow.SetCustomName(i-1, world, PalsWindow.GetPalChichenName(i, world, side), side);
					SaveChichenData(i-1, PalsWindow.GetPalChichenType(i, world, side), PalsWindow.GetPalChichenNameRaw(i, world, side), PalsWindow.GetPalWeigthRaw(i, world, side) , Descriptions, world, side);
					
					// SaveChichenData clears the custom name of slot i - 1, so the name is set
					// again after it.
					PalsWindow.SetCustomName(i-1, world, PalsWindow.GetPalChichenName(i, world, side), side);
					PalsWindow.DeleteCustomName(i, world, side);
					
					// A hat moves down with its creature and is cleared from the last slot; a
					// creature without a hat leaves the slot below it hatless.
					if(ClothingManager.instance.HasHat(i, world, side))
					{
						ClothingManager.instance.SetChichenHat(i-1, world, side, ClothingManager.instance.GetChichenHatId(i, world, side));
						if(i == targetWorldPopulation-1)
							ClothingManager.instance.ClearChichenHat(i, world, side);
					}
					else
					{
						ClothingManager.instance.ClearChichenHat(i-1, world, side);
					}
					
					ChichenRawData.SetRarity(i-1, world, side, ChichenRawData.GetRarity(i, world, side));
					
					// Only the last slot's keys and feed progress are dropped; earlier slots were
					// overwritten by their successors.
					if(i == targetWorldPopulation-1)
					{
						DeleteDataAtIndex(i, world, side);
						Feeder.instance.ClearChichenFeedProgress(i, world, side);
					}
				}
			}
			else
			{
				DeleteDataAtIndex(Index, world, side);
				Feeder.instance.ClearChichenFeedProgress(Index, world, side);
			}
		
			WorldManager.SetWorldPopulation(world, targetWorldPopulation-1, side);

			// The live garden is rebuilt from the shifted slots so live positions line up with
			// slot indices again.
			if(world == WorldManager.currentWorld) {
				DespawnChichens();
				
				for(int i = 0; i< population;i++)
				{
					SpawnSavedChichen(i);
				}
			}
			
			if (Garden.GardenChanged!=null)
				Garden.GardenChanged();
		}
		
		
	}
	
	/// <summary>
	/// Returns the creature at that position in the dictionary's enumeration order, or null when
	/// Index is negative or not below the live count.
	/// </summary>
	public ChichenController GetSpawnedChichen(int Index)
	{
		int currentPos = 0;
		foreach (KeyValuePair<int, ChichenController> pair in spawnedChichens) {
			
			if(currentPos == Index)
			{
				return pair.Value;
			}
			
			currentPos = currentPos+1;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Appends to any world and side: the slot index is the stored count, which is then raised by
	/// one. There is no population limit check here.
	/// </summary>
	public void SaveChichenToOtherWorld(ChichenRawData data, eWorlds worldType, int nameID, float Scale, int[] Descriptions, eWorldSide side)
	{
		SaveChichenData(PlayerPrefs.GetInt("POPULATION_"+worldType+ WorldSelector.getSideKey(side)), data.UniqueId, nameID, Scale, Descriptions, worldType, side);
		PlayerPrefs.SetInt("POPULATION_"+worldType+ WorldSelector.getSideKey(side), PlayerPrefs.GetInt("POPULATION_"+worldType+WorldSelector.getSideKey(side))+1);
	}

	

	/// <summary>
	/// Element 0 of homeTargets is the node itself, so slot index maps to element index + 1; an
	/// index whose element would be past the end falls back to element 2. Example with 5 entries:
	/// index 3 gives element 4, index 4 gives element 2.
	/// </summary>
	public Transform GetHomeTarget(int index) {
		if (index + 1 >= homeTargets.Length) {
			index=1;
		}
		return homeTargets[index+1];
	}
	
	/// <summary>
	/// Same mapping as GetHomeTarget, applied to shareTargets.
	/// </summary>
	public Transform GetShareTarget(int index) {
		if (index + 1 >= shareTargets.Length) {
			index=1;
		}
		return shareTargets [index+1];
	}
	
	/// <summary>
	/// Names are always read in English.
	/// </summary>
	string GetNameAtIndex (int index)
	{
		return Google2u.Names.Instance.Rows[index]._EN;
	}


	/// <summary>
	/// An index above the row count is reset to 0. Language id 1 reads the _ESP column; id 0 and
	/// any other id read _EN.
	/// </summary>
	string GetDescriptionAtIndex (int index)
	{
		if(index>Google2u.Descriptions.Instance.Rows.Count)
			index =0;
		
		switch(LanguageWizard.GetCurrentLanguageID())
		{
		case 0:
			return Google2u.Descriptions.Instance.Rows[index]._EN;
		case 1:
			return Google2u.Descriptions.Instance.Rows[index]._ESP;
		}
		
		return Google2u.Descriptions.Instance.Rows[index]._EN;
	}
	
	/// <summary>
	/// Integer Random.Range excludes the upper bound, so any element can be chosen; an empty array
	/// throws.
	/// </summary>
	public Transform GetRandomTransform (Transform[] list)
	{
		return list[UnityEngine.Random.Range(0, list.Length)];
	}
	
	public Transform GetRandomTarget ()
	{
		return GetRandomTransform (targets);
	}

	public void RemoveChichen (ChichenController chichen)
	{
		ChichenPool.ReturnChichen (chichen);
	}

	public int GetTargetWorldPopulation (eWorlds world, eWorldSide side)
	{
		return PlayerPrefs.GetInt("POPULATION_"+world + WorldSelector.getSideKey(side));
	}
	
	/// <summary>
	/// Float Random.Range includes both ends, giving a scale between 0.6 and 0.69.
	/// </summary>
	public static float GetRandomChichenWeight ()
	{
		return UnityEngine.Random.Range(0.6f, 0.69f);
	}
	
	/// <summary>
	/// Static raiser so other code can trigger ForceDespawnObjects without its own null check.
	/// </summary>
	public static void CallForceDespawnObjects()
	{
		if(ForceDespawnObjects != null)
		{
			ForceDespawnObjects();
		}
	}
}
