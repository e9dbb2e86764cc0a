/*
 * Base MonoBehaviour for scripts whose state is kept in the level session save. Start registers
 * the script with LevelManager, and Load first loads every script in mustLoadAfter, then finds its
 * own state by nameForSaving and passes it to LoadFromState. By default the saved state is
 * coroutinesState, a list of records for coroutines started through StartSavableCoroutine, so
 * LoadCoroutines can restart them. Persist and Restore read and write session facts by key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DieWithGloryScript : MonoBehaviour
{
	/// <summary>
	/// Makes Load run at most once, even when a script appears in several mustLoadAfter lists.
	/// </summary>
	public bool loaded = false;
	public string nameForSaving = String.Empty;
	/// <summary>
	/// Starts as an empty delegate, so GotReadyToSave can invoke it without a null check.
	/// </summary>
	public event Action onReadyToSave = () => {};
	public List<DieWithGloryScript> mustLoadAfter = new List<DieWithGloryScript>();
	public CoroutinesState coroutinesState = new CoroutinesState();

	/// <summary>
	/// Set after the first GotReadyToSave, so onReadyToSave fires only once.
	/// </summary>
	private bool readyToSaveEventFired = false;

	[Serializable]
	public class CoroutineState: ScriptState {
		public string name;
		public string state;
		public float startTime;
		// CoroutineState may have "child" CoroutineState.
		public CoroutineState child;

		public CoroutineState(string name = "no name provided", string state = "start", float startTime = -1f)
		{
			this.name = name;
			this.state = state;
			// -1 means now in game time; any other value, such as one restored from a save, is
			// kept.
			this.startTime =startTime == -1? TimeManager.GameTime() : startTime;
		}

		public YieldInstruction WaitForSeconds(float seconds)
		{
			// Waits only what remains of the delay counted from startTime: with startTime 10,
			// seconds 5 and game time 12 it waits 3 seconds, so a restored coroutine resumes its
			// wait.
			return new WaitForSeconds(startTime + seconds - TimeManager.GameTime());
		}
	}
	
	[Serializable]
	public class CoroutinesState: ScriptState {
		public List<CoroutineState> coroutines = new List<CoroutineState>();
	}

	/// <summary>
	/// Chooses whether LoadSelf looks in PermanentScriptStates or SavableScriptStates.
	/// </summary>
	public virtual bool Permanent() {
		return false;
	}
	
	/// <summary>
	/// Determines if script is ready to save
	/// </summary>
	/// <returns><c>true</c> if script is ready to save; otherwise, <c>false</c>.</returns>
	public virtual bool ReadyToSave() {
		return true;
	}

	/// <summary>
	/// Call it when script becomes ready to save.
	/// </summary>
	protected void GotReadyToSave() {
		if(readyToSaveEventFired) return;
		onReadyToSave();
		readyToSaveEventFired = true;
	}

	public virtual void Awake() {
		// nameForSaving is the key into the saved states, so scripts in one level need different
		// names to keep their states apart.
		if(nameForSaving == String.Empty) 
			nameForSaving = gameObject.name + " " + GetType() + " at " + transform.position;
	}

	// In cases where we have script on object's root and we can't generate name base on object's:
	public void GenerateNameFromID(string id) {
		nameForSaving = id + " " + GetType();
	}

	public virtual void Start() {
		Register();
	}

	protected virtual void LoadFromState (ScriptState scriptState) {
		// The as cast leaves coroutinesState null when the saved state is some other ScriptState
		// type.
		coroutinesState = scriptState as CoroutinesState; // we are almost sure script state is coroutines state
	}

	private void LoadSelf() {
		var states = Permanent()? Singleton<LevelManager>.Instance.levelSession.PermanentScriptStates : Singleton<LevelManager>.Instance.levelSession.SavableScriptStates; //cache saves because calling singleton every time is pretty expensive
		if (states.ContainsKey(nameForSaving))
		{
			// An exception from LoadFromState is logged and not rethrown, so Load still marks the
			// script loaded and the scripts that depend on it keep loading.
			try
			{
				LoadFromState(states[nameForSaving]);
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
		else
		{
			Debug.LogWarning(String.Format("No script state found in save: {0} ({1})", this.transform.Path(), this));
		}
	}

	public void Load() {
		if(loaded) return;
		// Dependencies load before this script, recursively, and null entries are skipped.
		foreach(DieWithGloryScript script in mustLoadAfter) {
			if(script != null) {
				script.Load();
			}
		}
		LoadSelf();
		loaded = true;
	}

	public virtual ScriptState SaveToState() {
		return coroutinesState;
	}

	private void Register() {
		Singleton<LevelManager>.Instance.RegisterSavableScript(this);
	}

	public void StartSavableCoroutine(Func<CoroutineState, IEnumerator> coroutine, CoroutineState coroutineState) {
		// The record is added before the coroutine starts, so it is saved from the beginning and
		// stays in the list until FinishSavableCoroutine removes it.
		coroutinesState.coroutines.Add(coroutineState);
		StartCoroutine(coroutine(coroutineState));
	}
	
	public void StartSavableCoroutine(Func<CoroutineState, IEnumerator> coroutine, string name) {
		var coroutineState = new CoroutineState(name);
		StartSavableCoroutine(coroutine, coroutineState);
	}

	public void FinishSavableCoroutine(CoroutineState coroutineState) {
		coroutinesState.coroutines.Remove(coroutineState);
	}
	
	public void LoadCoroutines(CoroutinesState state, Dictionary<string, Func<CoroutineState, IEnumerator>> coroutinesDictionary) {
		foreach (var coroutineState in state.coroutines) {
			// A saved name that is missing from the dictionary throws KeyNotFoundException.
			// Restarted coroutines reuse their saved records and are not added again.
			StartCoroutine(coroutinesDictionary[coroutineState.name](coroutineState));
		}
	}

	public void LoadCoroutine(string name, Func<CoroutineState, IEnumerator> coroutine) {
		// Starts the coroutine once for each record with this name, so duplicate names start it
		// several times.
		foreach (var coroutineState in coroutinesState.coroutines) {
			if(coroutineState.name == name) {
				StartCoroutine(coroutine(coroutineState));
			}
		}
	}
		
	/// <summary>
	/// Registers a collector that writes val() into Facts[key] when LevelManager runs its
	/// collectors, then returns the stored value, or def if none is stored yet.
	/// </summary>
	public T Persist<T>(string key, Func<T> val, T def = default(T), bool permanent = false) {
		var dataCollectors = permanent? Singleton<LevelManager>.Instance.permanentDataCollectors : Singleton<LevelManager>.Instance.savableDataCollectors;
		dataCollectors.Add(() => {
			Singleton<LevelManager>.Instance.levelSession.Facts[key] = val();
		});
		if(Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey(key)) return (T)Singleton<LevelManager>.Instance.levelSession.Facts[key];
		return def;
	}

	public T Restore<T>(string key, T def = default(T)) {
		// Only reads the fact and registers nothing, so the value is not saved again by this call.
		if(Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey(key)) return (T)Singleton<LevelManager>.Instance.levelSession.Facts[key];
		return def;
	}
}
