/*
 * Defines Effect, a component whose Run returns a promise, and many small effects for saving,
 * dialogs, character actions, facts, quests, video, activation and events. Most act at once and
 * return a resolved promise. SaveEffect, RunDialog, the character effects, ShowTitles and
 * PlayVideo return the promise of their underlying action. ComposedEffect runs child effects one
 * after another, and only when all its conditions hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using RSG;

using UnityEngine;
using UnityEngine.Events;

public abstract class Effect : MonoBehaviour {
    public abstract IPromise Run ();
}

public class SaveEffect : Effect {
    public override IPromise Run () {
        var promise = new Promise();
        // The coroutine runs on the scene's game agent rather than on this component. The promise
        // resolves after the checkpoint is saved a frame later.
        SceneManager.gameAgent.StartCoroutine( SaveAfterOneFrame( promise ) );
        return promise;
    }

    IEnumerator SaveAfterOneFrame( Promise p ) {
        yield return null;
        LevelManager.Instance.OnCheckPoint( transform.Path(), false );
        p.Resolve();
    }
}

public class RunDialog : Effect {
    public string key;
    public override IPromise Run () {
        return SceneManager.Dialogs.script.many( key );
    }
}

public class SigurdFall : Effect {
    public float duration = 1f;
    public bool instant;
    public Effect onStandUpEffect;

    public override IPromise Run () {
        // The handler is added before lying down and removes itself when it runs on stand-up.
        SceneManager.vikingControl.onStandUp += RunEffectOnStandUp;
        return SceneManager.vikingControl.LieDownWithPromise(duration, instant);
    }

    private void RunEffectOnStandUp()
    {
        if (onStandUpEffect != null)
        {
            onStandUpEffect.Run().Done();
        }
        SceneManager.vikingControl.onStandUp -= RunEffectOnStandUp;
    }
}

public class SigurdSmile : Effect {
    public override IPromise Run () {
        return SceneManager.vikingControl.Smile();
    }
}

public class SigurdFindOpponent : Effect {
    public override IPromise Run () {
        return SceneManager.vikingControl.FindOpponent();
    }
}

public class RunThoughtEffect : Effect {
    public ThinkingCharacter thinker;
    public Thoughts thought;
    public Effect afterThoughtEffect;
    public bool canSkipThought = true;
    public bool thinkOnce;
    public bool immediate;
    public bool looped;

    public override IPromise Run () {
        // The returned promise is already resolved; afterThoughtEffect runs from the thinker's
        // callback, not as part of this promise.
        thinker.Think(thought, thinkOnce, () => { if (afterThoughtEffect != null) afterThoughtEffect.Run().Done(); }, canSkipThought, immediate, looped: looped);
        return Promise.Resolved();
    }
}

public class ComposedEffect : Effect {
    public List<Effect> effects;
    public List<Condition> conditions;

    void Awake() {
        // When a list is missing or empty, effects and conditions are gathered from child objects
        // instead.
        if (effects == null || effects.Count == 0)
        {
            effects = transform.GetComponentsInMyChildren<Effect>();
        }

        if (conditions == null || conditions.Count == 0)
        {
            conditions = transform.GetComponentsInMyChildren<Condition>();
        }
    }

    public override IPromise Run () {
        // Effects run in list order, each starting when the previous promise resolves. If any
        // condition is unmet, nothing runs and a resolved promise is returned; All over an empty
        // list is true.
        if ( conditions.All( c => c.Satisfied() ) )
            return Promise.Sequence( effects.Select( effect => (Func<IPromise>)effect.Run ) );
        return Promise.Resolved();
    }
}

public class SetFacingEffect : Effect {
    public bool faceRight;

    public override IPromise Run () {
        SceneManager.viking.GetComponent<FacingFlipper>().SetFacing( faceRight );
		return Promise.Resolved();
    }
}

public class SetFactEffect : Effect {
    public bool on = true;
    public bool global;
    public Fact fact;
    
    public override IPromise Run () {
        // on and global are passed unchanged, so the same effect can set or clear a fact.
        LevelManager.SetFact( fact, on, global );
		return Promise.Resolved();
    }
}

public class ShowTitles : Effect {
    public override IPromise Run () {
        return UIManager.Instance.TitlesPanel.Show( true );
    }
}

public class RunMethodEffect : Effect {
    public UnityEvent methodToCall;

    public override IPromise Run () {
        methodToCall.Invoke();
        return Promise.Resolved();
    }
}

public class UnlockControlsEffect : Effect {
	public MonoBehaviour locker;

	public override IPromise Run()
	{
		SceneManager.vikingControl.UnlockControls(locker);
        return Promise.Resolved();
	}
}

public class LockControlsEffect : Effect {
	public MonoBehaviour locker;

	public override IPromise Run()
	{
		SceneManager.vikingControl.LockControlsBy(locker);
        return Promise.Resolved();
	}
}

public class PlayVideo : Effect {
	public string path;
    public bool withFade = true;
    public bool canSkip = true;
	public bool unfade = true;

	public override IPromise Run()
	{
        Promise finishPlaying = new Promise();
		// Uses the first VideoPlayer found; the promise resolves from the player's completion
		// callback.
		FindObjectOfType<VideoPlayer>().PlayVideo(path, withFade, canSkip, () => finishPlaying.Resolve(), unfade);
		return finishPlaying;
	}
}

public class UnfadeVideoEffect : Effect {
	public override IPromise Run()
	{
			FindObjectOfType<VideoPlayer>().Unfade();
		Debug.LogFormat("Unfade Video");
		return Promise.Resolved();
	}
}

public class ActivateEffect : Effect {
    public Activatable activatable;

    public override IPromise Run() {
        activatable.Activate();
        return Promise.Resolved();
    }
}

public class ManageQuestEffect : Effect {
    public QuestName quest;
    public bool addNewQuest = true;

    public override IPromise Run() {
        // addNewQuest is passed straight through to QuestManager.ManageQuest.
        QuestManager.ManageQuest(quest, addNewQuest);
        return Promise.Resolved();
    }
}

public class OpenUrl : Effect {
    public string url;

    public override IPromise Run() {
        Application.OpenURL(url);
        return Promise.Resolved();
    }
}

public class ExecuteActionEffect : Effect {
    public ActivatableAction activatableAction;

    public override IPromise Run() {
        activatableAction.Execute();
        return Promise.Resolved();
    }
}
