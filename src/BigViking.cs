/*
 * Drives a viking's Animator from dialog events. It starts in the eating pose when eatingCondition
 * holds, keeps the Dialog bool on while its TalkingCharacter talks, and plays Reject or Accept for
 * particular dialog states.
 */
using UnityEngine;

public class BigViking : MonoBehaviour {
	const string EATING_STATE = "dv_bar_back_idle";
	const string EATING_PARAM = "Eating";

	const string DIALOG = "Dialog";
	const string LISTENING = "Listening";
	const string I_HEARD = "i heard";
	const string REJECT = "Reject";
	const string ACCEPT = "Accept";

	const string RUN_LEVEL = "runLevel";

	Animator animator;

	public TalkingCharacter talkingCharacter;
	public Condition eatingCondition;


	void Awake() {
		animator = GetComponent<Animator>();
		if (eatingCondition.Satisfied()) {
			animator.Play(EATING_STATE);
			animator.SetBool(EATING_PARAM, true);
		}

		// Dialog is set for every talking state; the i heard state also fires the Reject trigger.
		talkingCharacter.onStartTalking += (stateName) => {
			animator.SetBool(DIALOG, true);
			if (stateName == I_HEARD) {
				animator.SetTrigger(REJECT);
			}
		};
		talkingCharacter.onEndTalking += () => {
			animator.SetBool(DIALOG, false);
		};
		DialogManager.onStartTalking += OnDialogManagerStartTalking;
	}

	private void OnDialogManagerStartTalking(string characterName, string stateName) {
		// Reacts to any character reaching the runLevel state, not only this one.
		if (stateName == RUN_LEVEL) {
			Debug.LogFormat(ACCEPT);
			animator.SetTrigger(ACCEPT);
			animator.SetBool(LISTENING, true);
		}
	}

	protected void OnDestroy()
	{
		DialogManager.onStartTalking -= OnDialogManagerStartTalking;
	}
}
