/*
 * Groups one level's session data into three serializable parts: Constant trigger maps, Permanent
 * data and Savable data. Forwarding properties expose their fields. Script states and created
 * objects exist in both a Permanent and a Savable form. PositionSaver, for example, appends a
 * created object to the permanent list when saveOnDeath is set and to the savable list otherwise,
 * and stores moved objects by name in MovedObjects.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

[System.Serializable]
public class LevelSession {
    public Constant constant = new Constant();
    public Permanent permanent = new Permanent();
    public Savable savable = new Savable();

    [System.Serializable]
    public class Constant {
        /// <summary>
        /// Both maps are keyed by trigger name, so each trigger maps to at most one event name per
        /// map.
        /// </summary>
        public Map<TriggerName, StoryEventName> triggers = new Map<TriggerName, StoryEventName>();
        public Map<TriggerName, StoryEventName> declaredTriggers = new Map<TriggerName, StoryEventName>();
    }

    [System.Serializable]
    public class Permanent {
        public SavedPosition cameraPosition;
        public StoryEventName lastUsedEnding;
        public Dictionary<string, ScriptState> scriptStates = new Dictionary<string, ScriptState>();
        public List<SavedPosition> createdObjects = new List<SavedPosition>();
        
        public float timeBeforeHintShow;
        public bool hintEnabled;
    }

    [System.Serializable]
    public class Savable {
        /// <summary>
        /// Stays this text until CheckPointName is assigned.
        /// </summary>
        public string checkPointName = "no checkpoint visited";
        public int selectedItemIndex;
        /// <summary>
        /// Holds a count per item name.
        /// </summary>
        public Map<ItemName, int> items = new Map<ItemName, int>();
        public float gameTimeWhenSaved;
        /// <summary>
        /// Values are untyped objects, so readers must cast to the type that was stored.
        /// </summary>
        public Map<string, object> facts = new Map<string, object>();
        
        public Dictionary<string, ScriptState> scriptStates = new Dictionary<string, ScriptState>();
        /// <summary>
        /// Keyed by PositionSaver name; saving under the same name again overwrites the entry.
        /// </summary>
        public Dictionary<string, SavedPosition> movedObjects = new Dictionary<string, SavedPosition>();
        public List<SavedPosition> createdObjects = new List<SavedPosition>();
    }

    /// <summary>
    /// Each property reads and writes the underlying field directly, so a setter replaces the whole
    /// collection rather than copying into it.
    /// </summary>
    public Dictionary<string, ScriptState> PermanentScriptStates {
        get { return permanent.scriptStates; }
        set { permanent.scriptStates = value; }
    }
    public List<SavedPosition> PermanentCreatedObjects {
        get { return permanent.createdObjects; }
        set { permanent.createdObjects = value; }
    }
    public SavedPosition CameraPosition {
        get { return permanent.cameraPosition; }
        set { permanent.cameraPosition = value; }
    }
    /// <summary>
    /// Backed by the field lastUsedEnding.
    /// </summary>
    public StoryEventName LastOpenedEnding {
        get { return permanent.lastUsedEnding; }
        set { permanent.lastUsedEnding = value; }
    }
    public string CheckPointName {
        get { return savable.checkPointName; }
        set { savable.checkPointName = value; }
    }
    public Map<ItemName, int> Items {
        get { return savable.items; }
        set { savable.items = value; }
    }
    public int SelectedItemIndex {
        get { return savable.selectedItemIndex; }
        set { savable.selectedItemIndex = value; }
    }
    public float GameTimeWhenSaved {
        get { return savable.gameTimeWhenSaved; }
        set { savable.gameTimeWhenSaved = value; }
    }
    public Map<string, object> Facts {
        get { return savable.facts; }
        set { savable.facts = value; }
    }
    public Dictionary<string, ScriptState> SavableScriptStates {
        get { return savable.scriptStates; }
        set { savable.scriptStates = value; }
    }
    public List<SavedPosition> SavableCreatedObjects {
        get { return savable.createdObjects; }
        set { savable.createdObjects = value; }
    }
    public Dictionary<string, SavedPosition> MovedObjects {
        get { return savable.movedObjects; }
        set { savable.movedObjects = value; }
    }
}
