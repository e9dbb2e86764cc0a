/*
 * Reacts to DialogManager talking and answering events for the character matching characterName.
 * When this character talks it fires onStartTalking, may aim the dialog bubble at its light place
 * and may enable a camera order setter; when anyone else talks it ends talking and restores its
 * layer. Awake subscribes and finds the light place, AssureInit registers the camera setter with
 * CameraFollow on first use, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TalkingCharacter : DieWithGloryScript
{
	[Serializable]
	public class State : ScriptState
	{
		public bool cameraOrderSetterActive;
	}

	public Action<string> onStartTalking = (string stateName) => {};
	public Action onEndTalking = () => {};

	public bool attractDialogBubble = true;

	public string characterName;
	public bool focusCameraWhenTalking;
	private CameraOrderSetter cameraOrderSetter;

	/// <summary>
	/// Captured in Awake and restored on every EndTalking call.
	/// </summary>
	private int layerWhenNotTalking;
	private Transform talkingLightPlace;

	public bool Talking { get; private set; }

	public List<AudioClip> sounds;
	private const float soundPause = 0.5f;
	private Sound sound;

	public TalkingCharacter.State state;
	private bool inited = false;

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (TalkingCharacter.State)scriptState;
		if (focusCameraWhenTalking)
		{
			AssureInit();
			cameraOrderSetter.Active = state.cameraOrderSetterActive;
		}
	}

	public override ScriptState SaveToState()
	{
		if (focusCameraWhenTalking)
		{
			state.cameraOrderSetterActive = cameraOrderSetter.Active;
		}
		return state;
	}
	
	/// <summary>
	/// With an ImageMarker among the children, the layer goes to that marker's whole subtree;
	/// otherwise only this object's own layer changes.
	/// </summary>
	private void ChangeLayer(GameObject gameObject , int layer)
	{
		ImageMarker imageMarker = gameObject.transform.GetComponentInChildren<ImageMarker>();
		if (imageMarker != null)
		{
			 gameObject.transform.GetComponentInChildren<ImageMarker>().transform.SetLayerToAllSubtree(layer);
		}
		else
		{
			gameObject.layer = layer;
		}
		
	}

	private void StartTalking(string stateName)
	{
		onStartTalking(stateName);

		if (attractDialogBubble)
		{
			UIManager.Instance.DialogUI.SetTalkingTarget(talkingLightPlace);
		}


		// The callback and bubble target run on every line spoken, but the camera is switched on
		// only for the first line of a run.
		if (Talking)
			return;

		Talking = true;

		if (focusCameraWhenTalking)
		{
			cameraOrderSetter.Active = true;
		}
	}

	private void EndTalking()
	{
		onEndTalking();

		Talking = false;

		if (focusCameraWhenTalking)
		{
			cameraOrderSetter.Active = false;
		}

		ChangeLayer(gameObject, layerWhenNotTalking);
	}

	/// <summary>
	/// Every talker event reaches every character: the named one starts talking, all others end
	/// talking even if they were not talking.
	/// </summary>
	private void OnStartTalking(string talkerName, string stateName)
	{
		AssureInit();
		if (talkerName == characterName)
			StartTalking(stateName); 
		else
			EndTalking();
	}

	private void OnStartAnswering(string talkerName)
	{
		if (talkerName == characterName)
			UIManager.Instance.DialogUI.SetAnsweringTarget(talkingLightPlace);

	}
		
	public override void Awake()
	{
		base.Awake();

		if (focusCameraWhenTalking)
		{
			cameraOrderSetter = new CameraOrderSetter(2, false, new CameraOrder(transform, 1.0f));
		}
		
		layerWhenNotTalking = gameObject.layer;

		DialogManager.onStartTalking += OnStartTalking;
		DialogManager.onStartAnswering += OnStartAnswering;
		// Falls back to the character's own transform when no TalkingLightPlace child exists.
		talkingLightPlace = transform.FindDeepChild("TalkingLightPlace");
		if(talkingLightPlace == null)
		{
			talkingLightPlace = this.transform;
		}

		sound = GetComponent<Sound>();
	}
	/// <summary>
	/// The inited flag ensures the camera setter is added to CameraFollow once, whether load or a
	/// talk event reaches here first.
	/// </summary>
	private void AssureInit()
	{
		if (inited)
			return;
		inited = true;

		if (focusCameraWhenTalking)
		{
			FindObjectOfType<CameraFollow>().orderProvider.AddValueSetter(cameraOrderSetter);
		}
	}

	public void OnDestroy()
	{
		DialogManager.onStartTalking -= OnStartTalking;
		DialogManager.onStartAnswering -= OnStartAnswering;
	}
	
	public void SaySound()
	{
	}
}
