/*
 * Takes part in scene dialogs by recording every started dialog key in its state, which Permanent
 * marks and SaveToState returns unchanged. Dialogs start through DialogManager with a condition
 * checker and the variation from any DialogVariantChanger in the scene. once skips keys already
 * recorded, many always runs, and DelayedDialog calls once after a wait.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Участвует в диалогах на сцене
/// </summary>
public class Dialog : DieWithGloryScript {

	/// <summary>
	/// Что диалог запомнил
	/// </summary>
	/// <remarks>
	/// Говорить "один-раз"
	/// </remarks>
	[Serializable]
	public class DialogLevelState : ScriptState {
		public List<string> usedDialogs = new List<string>();
	}
	public DialogLevelState state = new DialogLevelState();

	public override bool Permanent () {
		return true;
	}

	protected override void LoadFromState (ScriptState scriptState) {
		state = scriptState as DialogLevelState;
	}
	
	public override ScriptState SaveToState () {
		return state;
	}

    /// <summary>
    /// Started (not finished) "one-time" dialog
    /// </summary>
    public bool used ( string key ) {
		return state.usedDialogs.Contains( key );
	}

    public virtual bool defaultConditionChecker ( string condition ) {
        if ( condition.StartsWith( "have item " ) ) {

            // The text after "have item " is turned into an ItemName by Extensions.EnumValue, and
            // the inventory is checked for that item.
            return SceneManager.inventory.Contains( Extensions.EnumValue<ItemName>( condition.Substring( "have item ".Length ) ) );

        } else if ( condition.StartsWith( "fact " ) ) {

            // True when the string exactly matches "fact X set" or "fact X not set" for some Fact
            // X in its current status; any other wording returns false.
            return Extensions.GetValues<Fact>()
                .Any( fact => condition == $"fact {fact} {( LevelManager.ContainsFact(fact) ? "set" : "not set" )}");
        }
        return false;
    }

    private DialogVariationType GetDialogVariation() {
        var dialogVariantChanger = FindObjectOfType<DialogVariantChanger>();
        if (dialogVariantChanger != null)
        {
            return dialogVariantChanger.dialogVariation;
        }
        return DialogVariationType.DEFAULT;
    }

    public virtual RSG.IPromise runDialog ( string key, Action<string> onResult = null, Func<string,bool> conditionChecker = null, Action after = null ) {
		// The key is recorded before the dialog starts, so used() is true even if the dialog never
		// finishes; repeated runs add duplicate entries.
		state.usedDialogs.Add(key);
        return DialogManager.RunDialog( key, onResult, conditionChecker ?? defaultConditionChecker, after, GetDialogVariation());
    }


    public virtual void once ( string key, Action<string> onResult = null, Action after = null ) {
		if ( !used( key ) )
            runDialog( key, onResult, null, after );
    }

    public virtual RSG.IPromise many ( string key, Action<string> onResult = null, Func<string,bool> conditionChecker = null, Action after = null ) {
        return runDialog( key, onResult, conditionChecker, after );
    }

	public void DelayedDialog(float delay, string key)
	{
		StartCoroutine(StartDialogAfterDelay(delay, key));
	}

	private IEnumerator StartDialogAfterDelay(float delay, string key)
	{
		yield return new WaitForSeconds(delay);
		once(key);
	}
}
