/*
 * Runs level loading and the in-level session. RunLevel clears registrations and loads a scene
 * asynchronously, with or without a transition, and sets levelModel when activation is allowed.
 * OnSceneLoaded, which is called from outside, then builds a fresh LevelSession. Scripts and
 * position savers register collectors that write their state into the session. A checkpoint runs
 * those collectors and keeps a clone as savedSession, and a reload clones it back and resyncs
 * time, scripts and spawned objects. Level finishing, story-line failure handling and facts stored
 * per session or globally also live here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

[Prefab("LevelManager", true)]
public class LevelManager : Singleton<LevelManager>
{
	/// <summary>
	/// SaveToFile and LoadFromFile use this file name to dump and restore the whole levelSession.
	/// </summary>
	private const string sessionFileName = "session.dat";

	/// <summary>
	/// These events start as empty lambdas so they can be raised without a null check, while the
	/// events without a default are null-checked at each call.
	/// </summary>
	public event Action OnSessionSave = () => { };

	public event Action OnCheckPointStartLoad = () => { };

	public event Action OnCheckPointLoaded = () => { };

	public event Action<Level> OnStartLoadingNewLevel = (level) => { };
	
	public event Action<Level> OnLevelTransitionDone = (level) => { };

	/// <summary>
	/// Replaced by OnSceneLoaded on each scene load and by RestoreSessionFromFile.
	/// </summary>
	public LevelSession levelSession = null;

	public LevelModel levelModel = null;

	/// <summary>
	/// DestroyNewSceneObjects reads both lists and returns to the pool only the objects flagged
	/// newObject.
	/// </summary>
	public List<PositionSaver> positionSavers = new List<PositionSaver>();

	public List<PositionSaver> permanentPositionSavers = new List<PositionSaver>();

	public Map<string, GameObject> linkedGameObjects = new Map<string, GameObject>();

	/// <summary>
	/// The closures added by RegisterSavableScript write script states into the session; savable
	/// ones run on every checkpoint save, permanent ones also when a level finishes.
	/// </summary>
	public List<Action> savableDataCollectors = new List<Action>();

	public List<Action> permanentDataCollectors = new List<Action>();

	/// <summary>
	/// While this set holds any script, OnCheckPoint refuses to save.
	/// </summary>
	public HashSet<DieWithGloryScript> notReadyToSave = new HashSet<DieWithGloryScript>();

	public List<DieWithGloryScript> savableScripts = new List<DieWithGloryScript>();

	/// <summary>
	/// The checkpoint copy. It stays null until the first save, and that null is what makes Update
	/// trigger the "start" checkpoint.
	/// </summary>
	private LevelSession.Savable savedSession = null;

	public LevelTransitionEffect levelTransitionEffect = null;

	public event Action<Action> OnStoryLineFailReloading;

	public event Action<float> OnLevelLoadingProgressChanged;

	public event Action<Fact> OnFactDone;

	public event Action<Fact> OnFactUndone;

	public event Action<bool, bool, bool, Action> OnLevelCompletionStatusChecked;

	public event Action OnLevelFinishedWithFail;

	/// <summary>
	/// True from OnSceneLoaded until the next unload, and Update does nothing while it is false.
	/// </summary>
	private bool sceneValid = false;

	protected override void Awake()
	{
		base.Awake();

		//Initialize _____only_here_____ new object to avoid NPE
		if (Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData == null)
		{
			Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData = new LastPlayableLevelData();
		}

		// So a non-finishing ending falls back to reloading the last checkpoint in place.
		OnLevelFinishedWithFail += LoadCheckpointWithoutSceneReloading;
	}

	public Level CurrentLevel
	{
		get
		{
			// Derived from the active scene's name on every call, so during an async load it still
			// reports the outgoing scene until activation.
			return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.LevelBySceneName();
		}
	}

	protected override void ConfigureSingletoneInstance()
	{
		base.ConfigureSingletoneInstance();
		// Editor, Map and TitleScreen have no model, while Tavern has a model but is not playable.
		if (this.HasModel(this.CurrentLevel))
		{
			this.levelModel = Singleton<GameDataManager>.Instance.GetLevelModelForLevel(this.CurrentLevel);
		}
	}

	public bool IsPlayableLevel(Level levelName)
	{
		return levelName != Level.Editor && levelName != Level.Map && levelName != Level.TitleScreen && levelName != Level.Tavern;
	}

	public bool HasModel(Level levelName)
	{
		return levelName != Level.Editor && levelName != Level.Map && levelName != Level.TitleScreen;
	}

	public StoryEventName GetTriggerValue(TriggerName trigger)
	{
		// Playable levels read triggers from the session, and other scenes such as Tavern read
		// them from global game state.
		return this.IsPlayableLevel(CurrentLevel)
			? this.levelSession.constant.triggers[trigger]
			: Singleton<GameDataManager>.Instance.gameState.triggers[trigger];
	}

	/// <summary>
	/// New instances are assigned rather than cleared, and savedSession is dropped too, so no
	/// checkpoint survives a flush.
	/// </summary>
	private void FlushData()
	{
		this.savedSession = null;
		this.positionSavers = new List<PositionSaver>();
		this.permanentPositionSavers = new List<PositionSaver>();
		this.permanentDataCollectors = new List<Action>();
		this.notReadyToSave = new HashSet<DieWithGloryScript>();
		this.savableDataCollectors = new List<Action>();
		this.linkedGameObjects = new Map<string, GameObject>();
		this.savableScripts = new List<DieWithGloryScript>();
	}

	/// <param name="level">Name of level to run. None for play current level from beginning.</param>
	public void RunLevel(Level level = Level.None, Func<bool> asyncPredicate = null, bool useTransition = true)
	{
		// Flushing first keeps registrations of the outgoing scene from surviving; Level.None
		// restarts the current model's level, which needs levelModel set.
		this.FlushData();
		if (level == Level.None)
		{
			level = this.levelModel.name;
		}

		this.LoadSceneAsync(level, asyncPredicate, useTransition);
		String customEventName = CustomEventName.Levels.ToString();
		Dictionary<string, object> customData = new Dictionary<string, object> { { CustomEventDataName.RunLevel.ToString(), level.GetStringValue() } };
		DRADEROAnalytics.LogEvent(customEventName, (IDictionary<string, object>)customData);
	}

	/// <summary>
	/// OnSceneUnload runs first, so sceneValid is false and Update stops saving and ticking time
	/// during the load.
	/// </summary>
	private void LoadSceneAsync(Level name, Func<bool> predicate = null, bool useTransition = true)
	{
		//Once we call AsyncOperation.allowSceneActivation = false, our progress stops at 90% and then can be continued when we want with the same AsyncOperation by calling AsyncOperation.allowSceneActivation = true.
		//https://forum.unity3d.com/threads/loadlevelasync-changing-levels-too-soon.105909/
		OnSceneUnload();
		if (useTransition)
		{
			StartCoroutine(LoadSceneWithTransitionAsyncRoutine(name, predicate));
		}
		else
		{
			StartCoroutine(LoadSceneAsyncRoutine(name, predicate));
		}
	}

	//waits till transition is over and starts the level
	private IEnumerator LoadSceneWithTransitionAsyncRoutine(Level name, Func<bool> predicate = null)
	{
		// The start event fires before waiting on the transition, and with no transition effect
		// set there is no wait.
		OnStartLoadingNewLevel(name);
		if (levelTransitionEffect != null)
			while (!levelTransitionEffect.IsTransitionDone)
			{
				yield return new WaitForEndOfFrame();
			}

		if(OnLevelTransitionDone!=null)
			OnLevelTransitionDone(name);

		Resources.UnloadUnusedAssets();
		AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name.GetStringValue());
		// Holding activation stops progress at 0.9 until the predicate passes.
		asyncLoad.allowSceneActivation = false;

		while (!asyncLoad.isDone)
		{
			if (OnLevelLoadingProgressChanged != null)
			{
				OnLevelLoadingProgressChanged(asyncLoad.progress);
			}
			// The allowSceneActivation test makes this block run once; a null predicate activates
			// on the first frame, and levelModel switches together with activation so it matches
			// the incoming scene.
			if (asyncLoad.allowSceneActivation == false && (predicate == null || predicate()))
			{
				asyncLoad.allowSceneActivation = true;
				levelModel = Singleton<GameDataManager>.Instance.GetLevelModelForLevel(name);
			}
			yield return new WaitForEndOfFrame();
		}

		
	}

	//show loading screen (actually second loading screen after press button) and wait for asyncPredicate
	private IEnumerator LoadSceneAsyncRoutine(Level name, Func<bool> predicate = null)
	{
		Resources.UnloadUnusedAssets();
		AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name.GetStringValue());
		asyncLoad.allowSceneActivation = false;
		while (!asyncLoad.isDone)
		{
			if (OnLevelLoadingProgressChanged != null)
			{
				OnLevelLoadingProgressChanged(asyncLoad.progress);
			}
			if (asyncLoad.allowSceneActivation == false 
				&& (predicate == null || predicate()))
			{
				// Without a transition, the start event fires only after the predicate passes, and
				// activation follows one frame later.
				OnStartLoadingNewLevel(name);
				yield return new WaitForEndOfFrame();

				asyncLoad.allowSceneActivation = true;
				levelModel = Singleton<GameDataManager>.Instance.GetLevelModelForLevel(name);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Game time is zeroed, a new session is built and registrations are flushed before the scene
	/// is marked valid; objects listed as created in the new session are then spawned.
	/// </summary>
	public void OnSceneLoaded()
	{
		TimeManager.SetGameTime(0.0f);

		this.InitNewSession();
		this.FlushData();
		this.sceneValid = true;
		this.LoadNewSceneObjects();

		// Only playable levels are recorded as the last played level, and game data is saved right
		// away.
		if (IsPlayableLevel(levelModel.name))
		{
			Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData = new LastPlayableLevelData(levelModel.name);
			Singleton<GameDataManager>.Instance.Save();
		}
	}

	public bool StoryEventDeclared(StoryEventName storyEvent)
	{
		// True if any trigger value's declared event equals storyEvent.
		return Extensions.GetValues<TriggerName>().Any(trigger => Singleton<LevelManager>.Instance.levelSession.constant.declaredTriggers[trigger] == storyEvent);
	}

	private void OnSceneUnload()
	{
		this.OnSceneUnloaded();
		PoolManager.OnSceneUnloaded();
	}

	public void OnSceneUnloaded()
	{
		this.sceneValid = false;
	}

	/// <summary>
	/// Cloning keeps later changes to the live session out of the checkpoint.
	/// </summary>
	private void SaveLevelProgress()
	{
		this.savedSession = this.levelSession.savable.Clone();
		this.OnSessionSave();
	}

	/// <summary>
	/// On a mismatch it starts the fail sequence and shows the status UI with the actually declared
	/// value.
	/// </summary>
	public bool CheckDeclaredEvent(TriggerName trigger, StoryEventName value, Fail fail, bool needToLoad = true, Action afterDialogue = null)
	{
		if (levelSession.constant.declaredTriggers[trigger] != value)
		{
			Singleton<LevelManager>.Instance.StoryLineFail(fail, needToLoad, afterDialogue);
			Singleton<UIManager>.Instance.ArchieStatusUI.Show(Singleton<LevelManager>.Instance.levelSession.constant.declaredTriggers[trigger]);
			return false;
		}
		Debug.LogFormat("Check Declared Event passed: {0} is in state {1}", trigger, value);

		return true;
	}

	/// <summary>
	/// The default callback reloads the checkpoint, through an OnStoryLineFailReloading subscriber
	/// if one exists, which receives the loader, and then hides the status UI. A caller's callback
	/// is wrapped so the UI hides first, and needToLoad is then ignored.
	/// </summary>
	private void StoryLineFail(Fail fail, bool needToLoad = true, Action afterDialogue = null)
	{
		if (afterDialogue == null)
		{
			afterDialogue = () =>
			{
				if (needToLoad)
				{
					//Temporary solution to whole Invoke() stuff for FullBoss.
					if (OnStoryLineFailReloading != null)
					{
						OnStoryLineFailReloading(LoadCheckpointWithoutSceneReloading);
					}
					else
					{
						Debug.Log("LevelManager.StoryLineFail() manual call LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
						LoadCheckpointWithoutSceneReloading();
					}
				}
				Singleton<UIManager>.Instance.ArchieStatusUI.Hide();
			};
		}
		else
		{
			Action oldAfterDialogue = afterDialogue;
			afterDialogue = () =>
			{
				Singleton<UIManager>.Instance.ArchieStatusUI.Hide();
				oldAfterDialogue();
			};
		}

		SceneManager.archie.PrepareForDialogue(fail, afterDialogue);
	}

	/// <summary>
	/// Order: restore the clock, reload script states, return spawned objects to the pool, then
	/// respawn those the session lists.
	/// </summary>
	private void SyncGameWithSession()
	{
		TimeManager.SetGameTime(this.levelSession.GameTimeWhenSaved);
		this.LoadSavableScripts();
		this.DestroyNewSceneObjects();
		this.LoadNewSceneObjects();
	}

	/// <summary>
	/// Does nothing when no checkpoint exists, and controls stay locked with this as owner for the
	/// whole reload.
	/// </summary>
	public void LoadCheckpointWithoutSceneReloading()
	{
		Debug.Log("LoadCheckpointWithoutSceneReloading enter");
		if (this.savedSession == null)
		{
			Debug.Log("Cannot load: No saved session");
			return;
		}
		SceneManager.vikingControl.LockControlsBy(this);
		Debug.Log("LoadCheckpointWithoutSceneReloading Locked controls");
		this.OnCheckPointStartLoad.SafeExecute();
		Debug.Log("LoadCheckpointWithoutSceneReloading OnCheckPointStartLoad.SafeExecute()");
		// LoadLevelProgress clones the checkpoint again, so the same checkpoint can be reloaded
		// any number of times.
		this.LoadLevelProgress();
		this.SyncGameWithSession();
		this.OnCheckPointLoaded.SafeExecute();
		Debug.Log("LoadCheckpointWithoutSceneReloading OnCheckPointLoaded.SafeExecute()");
		SceneManager.vikingControl.UnlockControls(this);
		Debug.Log("LoadCheckpointWithoutSceneReloading exit, controls unlocked");
	}

	private void InitNewSession()
	{
		this.levelSession = new LevelSession();
		this.levelSession.constant.declaredTriggers = Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers;
		this.levelSession.constant.triggers = Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers;
		TimeManager.Reset();
		this.levelSession.Items = new Map<ItemName, int>();
		// Each entry adds one to its item count, so an item listed twice starts at 2.
		Singleton<GameDataManager>.Instance.gameState.startItems.ForEach(si => levelSession.Items[si]++);
	}

	public void LoadLevelProgress()
	{
		this.levelSession.savable = this.savedSession.Clone();
		Debug.Log("LoadLevelProgress exit, levelSession cloned");
	}

	public bool IsEndingFinishing(StoryEventName endingName)
	{
		return this.GetEndingByName(endingName).IsFinishingEnding();
	}

	/// <summary>
	/// Permanent data is collected and the ending recorded in all cases. Finishing endings commit
	/// triggers, analyze the ending, mark completion, collect items and check status; other endings
	/// raise OnLevelFinishedWithFail, which Awake ties to a checkpoint reload.
	/// </summary>
	public void FinishLevelWithEnding(StoryEventName endingName, bool showStatusPanel = true)
	{
		Debug.LogFormat("finishLevelWithEnding {0}", endingName);
		EndingModel ending = this.GetEndingByName(endingName);
		this.CollectPermanentSessionData();
		this.levelSession.LastOpenedEnding = ending.name;
		Singleton<GameDataManager>.Instance.OpenStoryEvent(ending.name);
		Debug.LogFormat("Ending is finishing = {0}", ending.IsFinishingEnding());
		if (ending.IsFinishingEnding())
		{
			this.CommitTriggersAfterLevelFinish();
			Debug.LogFormat("Going to call analyzeEnding for ending = {0} from FinishLevelWithEnding", ending);
			this.levelModel.analyzeEnding(this.levelSession, ending);
			Debug.LogFormat("Going to set GameDataManager.Instance.gameState.lastPlayableLevelData.isCompleted = true from FinishLevelWithEnding");
			Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted = true;
			Debug.LogFormat("Going to call AcquireCollectionItems from FinishLevelWithEnding");
			this.AcquireCollectionItems();
			Debug.LogFormat("Going to call CheckLevelCompletionStatus for ending = {0} and showStatusPanel = {1} from FinishLevelWithEnding", ending, showStatusPanel);
			this.CheckLevelCompletionStatus(ending, showStatusPanel);
		}
		else
		{
			Debug.LogFormat("OnLevelFinishedWithFail != null is {0}", OnLevelFinishedWithFail != null);
			if (OnLevelFinishedWithFail != null)
			{
				Debug.LogFormat("Going to call OnLevelFinishedWithFail from FinishLevelWithEnding");
				OnLevelFinishedWithFail();
			}
		}
	}

	private void CommitTriggersAfterLevelFinish()
	{
		// Session trigger states are copied into global game state only here, that is, when a
		// level finishes.
		this.levelSession.constant.triggers.Each((trigger, state) => { Singleton<GameDataManager>.Instance.gameState.triggers[trigger] = state; });
	}

	/// <summary>
	/// Returns null and logs an error when the level model has no ending with that name.
	/// </summary>
	public EndingModel GetEndingByName(StoryEventName endingName)
	{
		EndingModel ending = this.levelModel.endings.Where(x => x.name == endingName).FirstOrDefault();
		if (ending == null)
		{
			Debug.LogErrorFormat("Ending {0} not found in level model {1}: ", endingName, levelModel);
		}
		return ending;
	}

	/// <summary>
	/// Keys are snapshotted with ToList, and only items whose type is collectional go into game
	/// data.
	/// </summary>
	private void AcquireCollectionItems()
	{
		this.levelSession.Items.Keys()
			.ToList()
			.ForEach(item => { if (ItemType.getByName(item).isCollectional) { Singleton<GameDataManager>.Instance.CollectItem(item); } });
	}

	/// <summary>
	/// When the panel is shown and has a subscriber, the subscriber gets the end action to run
	/// later; otherwise the level ends right away.
	/// </summary>
	private void CheckLevelCompletionStatus(EndingModel ending, bool showStatusPanel = true)
	{
		var isWeaponFounded = ContainsFact(Fact.WeaponFounded);
		var isOpponentFounded = ContainsFact(Fact.OpponentFounded);
		var isDeath = ending.isDeath;

		Action levelEndAction = () => { return; };
		if (ending.IsFinishingEnding())
		{
			levelEndAction = LevelEndAction;
		}

		if (showStatusPanel && OnLevelCompletionStatusChecked != null)
		{
			OnLevelCompletionStatusChecked(isWeaponFounded, isOpponentFounded, isDeath, levelEndAction);
		}
		else
		{
			LevelEndAction();
		}
	}

	/// <summary>
	/// With a LevelEnder, its Run gets a callback that starts loading the tavern, and scene
	/// activation then waits until levelEnder.Done is true.
	/// </summary>
	private void LevelEndAction()
	{
		LevelEnder levelEnder = FindObjectOfType<LevelEnder>();
		if (levelEnder != null)
		{
			levelEnder.Run(() => ReturnToTavern( () => levelEnder.Done));
		}
		else
		{
			ReturnToTavern();
		}
	}

	private void ReturnToTavern(Func<bool> asyncPredicate = null)
	{
		this.RunLevel(Level.Tavern, asyncPredicate);
	}

	public StoryEventName GetLastEndingName()
	{
		return this.levelSession.LastOpenedEnding;
	}

	private void SaveSession()
	{
		this.CollectSavableSessionData();
		this.SaveLevelProgress();
	}

	/// <summary>
	/// Writes levelSession as it stands; SaveToFile runs the collectors first.
	/// </summary>
	private void DumpSessionToFile()
	{
		FileManager.SaveToFile(this.levelSession, sessionFileName, true);
	}

	/// <summary>
	/// The restored session also becomes the new checkpoint.
	/// </summary>
	private void RestoreSessionFromFile()
	{
		this.levelSession = FileManager.LoadFromFile<LevelSession>(sessionFileName, true);
		this.SaveLevelProgress();
	}

	public void SaveToFile()
	{
		this.CollectSavableSessionData();
		this.DumpSessionToFile();
	}

	public void LoadFromFile()
	{
		this.OnCheckPointStartLoad.SafeExecute();
		this.RestoreSessionFromFile();
		this.SyncGameWithSession();
		this.OnCheckPointLoaded.SafeExecute();
	}

	/// <summary>
	/// The created-object lists are reset before the collectors run, so each save holds only
	/// current objects, and the game time is stored for SyncGameWithSession.
	/// </summary>
	private void CollectSavableSessionData()
	{
		this.levelSession.SavableCreatedObjects = new List<SavedPosition>();
		this.levelSession.MovedObjects = new Dictionary<string, SavedPosition>();
		this.savableDataCollectors.ForEach(action => action());
		this.levelSession.GameTimeWhenSaved = TimeManager.GameTime();
		this.CollectPermanentSessionData();
	}

	public void CollectPermanentSessionData()
	{
		this.levelSession.PermanentCreatedObjects = new List<SavedPosition>();
		this.permanentDataCollectors.ForEach(action => action());
	}

	/// <summary>
	/// Union drops savers found in both lists; savers without newObject are left in the scene.
	/// </summary>
	public void DestroyNewSceneObjects()
	{
		this.permanentPositionSavers.Union(this.positionSavers)
			.ToList()
			.ForEach(ps => {
						if (ps.newObject)
						{
							PoolManager.ReturnGameObject(ps.gameObject);
						}
			});
	}

	public void LoadNewSceneObjects()
	{
		this.levelSession.PermanentCreatedObjects.ForEach(savedPosition => { this.LoadObject(savedPosition); });
		this.levelSession.SavableCreatedObjects.ForEach(savedPosition => { this.LoadObject(savedPosition); });
	}

	/// <summary>
	/// Takes a pooled object by its saved name, places it and restores its id, which needs a
	/// PositionSaver component.
	/// </summary>
	public void LoadObject(SavedPosition savedPosition)
	{
		GameObject loadedGameObject = PoolManager.GetGameObject(savedPosition.name);
		loadedGameObject.transform.position = savedPosition.position;
		loadedGameObject.transform.rotation = savedPosition.rotation;
		loadedGameObject.GetComponent<PositionSaver>().SetNewObjectID(savedPosition.id);
	}

	public void Change(Action<LevelSession> change)
	{
		change(this.levelSession);
	}

	private bool ReadyToSave()
	{
		return this.notReadyToSave.Count == 0;
	}

	/// <summary>
	/// Saves only when every registered script is ready and either the checkpoint name differs from
	/// the stored one or forced is set, so passing the same checkpoint twice saves once.
	/// </summary>
	public void OnCheckPoint(string name, bool forced = false)
	{
		if (!this.ReadyToSave())
		{
			return;
		}
		if (this.levelSession.CheckPointName != name || forced)
		{
			Debug.Log("Game saved by checkpoint: " + name + " at " + TimeManager.GameTime());
			this.Change(x => { x.CheckPointName = name; });
			this.SaveSession();
		}
	}

	/// <summary>
	/// A repeated registration is ignored. Permanent() at registration picks the collector list,
	/// and the closure checks it again at save time to pick the state map.
	/// </summary>
	public void RegisterSavableScript(DieWithGloryScript script)
	{
		if (this.savableScripts.Contains(script))
		{
			return;
		}

		var listData = script.Permanent() ? this.permanentDataCollectors : this.savableDataCollectors;

		listData.Add(() =>
		{
			if (script.Permanent())
			{
				this.levelSession.PermanentScriptStates[script.nameForSaving] = script.SaveToState();
			}
			else
			{
				this.levelSession.SavableScriptStates[script.nameForSaving] = script.SaveToState();
			}
		});
		if (!script.ReadyToSave())
		{
			this.notReadyToSave.Add(script);
			// Once the script reports it is ready, it leaves the blocking set.
			script.onReadyToSave += () => ScriptReadyToSave(script);
		}
		this.savableScripts.Add(script);
	}

	private void ScriptReadyToSave(DieWithGloryScript script)
	{
		this.notReadyToSave.Remove(script);
	}

	private void Update()
	{
		if (!this.sceneValid)
		{
			return;
		}
		// The automatic "start" checkpoint fires once per scene, since a successful save leaves
		// savedSession set.
		if (this.savedSession == null && ReadyToSave())
		{
			this.OnCheckPoint("start");
		}
		// Time is also ticked in FixedUpdate, which does not check sceneValid.
		TimeManager.UpdateTime();
	}

	private void FixedUpdate()
	{
		TimeManager.UpdateTime();
	}

	private void LateUpdate()
	{
		TimeManager.OnLateUpdate();
	}

	/// <summary>
	/// Flags are cleared before loading, and scripts load in a shuffled order.
	/// </summary>
	public void LoadSavableScripts()
	{
		savableScripts.ForEach(script => script.loaded = false);
		savableScripts.Shuffle();
		savableScripts.ForEach(script => script.Load());
	}

	//-------------- Facts --------------

	public static Map<string, object> GetFactsCollection(bool global = false)
	{
		return global ? Singleton<GameDataManager>.Instance.gameState.facts : Singleton<LevelManager>.Instance.levelSession.Facts;
	}

	/// <summary>
	/// A value equal to the stored one changes nothing. Otherwise it stores the value, raises
	/// OnFactDone, logs it and sends an analytics event.
	/// </summary>
	private static void Done(Fact fact, object value, Map<string, object> facts = null)
	{
		if (facts == null)
		{
			facts = Singleton<LevelManager>.Instance.levelSession.Facts;
		}
		if (value.Equals(facts[fact.ToString()]))
		{
			return;
		}
		facts.Add(fact.ToString(), value);
		if (Singleton<LevelManager>.Instance.OnFactDone != null)
		{
			Singleton<LevelManager>.Instance.OnFactDone(fact);
		}
		Debug.Log("Fact done: " + fact + ", " + value);

		String customEventName = CustomEventName.Fact.GetStringValue();
		Dictionary<string, object> customData = new Dictionary<string, object>
							{ { "Fact opened:", fact }, { "Fact value:", value }};
		DRADEROAnalytics.LogEvent(customEventName, (IDictionary<string, object>)customData);
	}

	/// <summary>
	/// A fact that is absent changes nothing, and no event is raised.
	/// </summary>
	private static void Undone(Fact fact, Map<string, object> facts = null)
	{
		if (facts == null)
		{
			facts = Singleton<LevelManager>.Instance.levelSession.Facts;
		}
		if (!facts.ContainsKey(fact.ToString()))
		{
			return;
		}
		facts.Remove(fact.ToString());
		if (Singleton<LevelManager>.Instance.OnFactUndone != null)
		{
			Singleton<LevelManager>.Instance.OnFactUndone(fact);
		}
		Debug.Log("Fact undone: " + fact);

		String customEventName = CustomEventName.Fact.GetStringValue();
		Dictionary<string, object> customData = new Dictionary<string, object> { { "Fact undone: ", fact } };
		DRADEROAnalytics.LogEvent(customEventName, (IDictionary<string, object>)customData);
	}

	/// <summary>
	/// Fact.None only logs an exception, and the call still goes on; global changes are saved to
	/// game data at once.
	/// </summary>
	public static void SetFact(Fact fact, bool done = true, bool global = false, object factValue = null)
	{
		if (fact == Fact.None)
		{
			Debug.LogException(new Exception("Fact is none"));
		}
		if (done)
		{
			// With no value given, SetFact(Fact.WeaponFounded) stores true under "WeaponFounded".
			object value = factValue != null ? factValue : true;
			Done(fact, value, GetFactsCollection(global));
		}
		else
		{
			Undone(fact, GetFactsCollection(global));
		}
		if (global)
		{
			Singleton<GameDataManager>.Instance.Save();
		}
	}

	/// <summary>
	/// Checks the session first, then global facts; the string overload below checks only the
	/// session.
	/// </summary>
	public static bool ContainsFact(Fact fact)
	{
		return Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey(fact.ToString())
		       || Singleton<GameDataManager>.Instance.gameState.facts.ContainsKey(fact.ToString());
	}

	/// <summary>
	/// When both maps hold the fact, the session's value is returned, and null when neither does.
	/// </summary>
	public static object GetFactValue(Fact fact)
	{
		if (Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey(fact.ToString()))
		{
			return Singleton<LevelManager>.Instance.levelSession.Facts[fact.ToString()];
		}

		if (Singleton<GameDataManager>.Instance.gameState.facts.ContainsKey(fact.ToString()))
		{
			return Singleton<GameDataManager>.Instance.gameState.facts[fact.ToString()];
		}
		return null;
	}

	public static bool ContainsFact(string factToString)
	{
		return Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey(factToString);
	}

	/// <summary>
	/// Both hint settings live in the session's permanent part.
	/// </summary>
	public static float HintsTimer
	{
		get { return Singleton<LevelManager>.Instance.levelSession.permanent.timeBeforeHintShow; }
		set { Singleton<LevelManager>.Instance.levelSession.permanent.timeBeforeHintShow = value; }
	}
	public static bool IsHintEnabled
	{
		get { return Singleton<LevelManager>.Instance.levelSession.permanent.hintEnabled; }
		set { Singleton<LevelManager>.Instance.levelSession.permanent.hintEnabled = value; }
	}
}
