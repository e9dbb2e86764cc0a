/*
 * Saves object transforms, optionally with 2D velocity. SavedPosition is the serializable
 * snapshot. PositionSaver registers with LevelManager in Awake, and in Start it restores a
 * position the session already holds under its name. On save it writes a snapshot into
 * MovedObjects under that name or, for a newObject, appends one to the permanent or savable
 * created-object list depending on saveOnDeath. ScriptState is the empty base of the savers' state
 * classes.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

[Serializable]
public class ScriptStatePair {
    public string Key;
    public ScriptState Value;

    public ScriptStatePair(string Key, ScriptState Value) {
        this.Key = Key;
        this.Value = Value;
    }
}

[Serializable]
public class SavedPosition {
    public string name;
    public string id;
    public SerializableVector3 position;
    public SerializableQuaternion rotation;
    public SerializableVector3 scale;
    public SerializableVector2 velocity;
    public float angularVelocity;
    
    public SavedPosition() {

    }

    /// <summary>
    /// Velocity is captured only with withVelocity and needs a Rigidbody2D on the same object.
    /// </summary>
    public SavedPosition(PositionSaver saver) {
        name = saver.name;
        id = saver.id;
        position = (SerializableVector3) saver.transform.position;
        rotation = (SerializableQuaternion) saver.transform.rotation;
        scale = (SerializableVector3) saver.transform.localScale;
        if (saver.withVelocity)
        {
            velocity = (SerializableVector2) saver.GetComponent<Rigidbody2D>().velocity;
            angularVelocity = saver.GetComponent<Rigidbody2D>().angularVelocity;
        }
    }

    // For created objects
    public SavedPosition(Transform transform) {
        // Captures only the transform; name, id and velocity stay unset.
        position = (SerializableVector3) transform.position;
        rotation = (SerializableQuaternion) transform.rotation;
        scale = (SerializableVector3) transform.localScale;
    }

    public void Load(PositionSaver saver) {
        saver.transform.position = (Vector3) position;
        saver.transform.rotation = (Quaternion) rotation;
        saver.transform.localScale = (Vector3) scale;
        if (saver.withVelocity)
        {
            saver.GetComponent<Rigidbody2D>().velocity = (Vector2) velocity;
            saver.GetComponent<Rigidbody2D>().angularVelocity = angularVelocity;
        }
        // Runs after the stored velocity is applied, so with both flags set the body ends at rest.
        if (saver.resetVelocity)
        {
            saver.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            saver.GetComponent<Rigidbody2D>().angularVelocity = 0f;
        }
    }
}

[Serializable]
public abstract class ScriptState {

}

public class PositionSaver : DieWithGloryScript
{
    public bool newObject = false;
    public bool saveOnDeath = false;
    public bool withVelocity = false;
    public bool resetVelocity = false;
    public string id;

    public string name = "default";

    public override bool Permanent() {
        return saveOnDeath;
    }

    override protected void LoadFromState(ScriptState scriptState) {
        // The passed state is not used; the position comes from the session's MovedObjects.
        LoadPosition();
    }

    public override ScriptState SaveToState() {
        // Save writes the snapshot into the level session directly; the returned value comes from
        // the base class.
        Save();
        return base.SaveToState();
    }

    public override void Awake() {
        base.Awake();
        // The name keys MovedObjects, so it has to differ between savers in the same level.
        if (name == "default") {
            name = gameObject.name + " at " + transform.position;
        }
        if (saveOnDeath) {
            Singleton<LevelManager>.Instance.permanentPositionSavers.Add(this);
        } else {
            Singleton<LevelManager>.Instance.positionSavers.Add(this);
        }
    }

    /// <summary>
    /// Gives the id to every Activatable in the hierarchy, and has every DieWithGloryScript there,
    /// this one included, regenerate its name from it.
    /// </summary>
    public void SetNewObjectID(string id)
    {
        this.id = id;
        GetComponentsInChildren<Activatable>().ToList().ForEach(a => a.id = this.id);
        GetComponentsInChildren<DieWithGloryScript>().ToList().ForEach(d => d.GenerateNameFromID(this.id));
    }

    // call LoadState dirrectly
    public override void Start() {
        base.Start();
        // Created objects skip this lookup, since their snapshots live in the created-object
        // lists.
        if (!newObject && Singleton<LevelManager>.Instance.levelSession.MovedObjects.ContainsKey(name)) {
            LoadPosition();
        }
    }

    private void LoadPosition() {
        SavedPosition position;
        if (Singleton<LevelManager>.Instance.levelSession.MovedObjects.TryGetValue(name, out position)) {
            // For this object the Hair child is switched off while the snapshot is applied and
            // switched back on afterwards.
            if (gameObject.name == "RedKnightHelmet")
            {
                Transform hair = gameObject.transform.Find("Hair");
                hair.gameObject.SetActive(false);

                position.Load(this);
    
                hair.gameObject.SetActive(true);
            }
            else
            {
                position.Load(this);
                // Position and rotation are written again after Load.
                transform.position = (Vector3) position.position;
                transform.rotation = (Quaternion) position.rotation;
            }
        }
    }

    private void Save() {
        // Created objects are appended, so each save adds another entry; other objects overwrite
        // their MovedObjects entry.
        if (newObject) {
            if (saveOnDeath) {
                Singleton<LevelManager>.Instance.levelSession.PermanentCreatedObjects.Add(new SavedPosition(this));
            } else {
                Singleton<LevelManager>.Instance.levelSession.SavableCreatedObjects.Add(new SavedPosition(this));
            }
        } else {
            Singleton<LevelManager>.Instance.levelSession.MovedObjects[name] = new SavedPosition(this);
        }
    }

    protected void OnDestroy() {
        // Skips unregistering when no LevelManager instance exists.
        if (Singleton<LevelManager>.Instance == null) {
            return;
        }
        if (saveOnDeath) {
            Singleton<LevelManager>.Instance.permanentPositionSavers.Remove(this);
        } else {
            Singleton<LevelManager>.Instance.positionSavers.Remove(this);
        }
    }
}
