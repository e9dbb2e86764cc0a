/*
 * A gate whose opening and closing play animator triggers along with its sound. Opened fires
 * onOpened, saves opened and sets OpenGates. Cart listens to onOpened, and Cart and BeardedMan
 * read the saved state.
 */
using System;
using UnityEngine;

public class Gate : ScriptWithState<Gate.State>
{
	public event Action onOpened;

	public override void Start()
	{
		base.Start();
	}

	public void StartOpening()
	{
		GetComponent<Animator>().SetTrigger("Open");
		GetComponent<AudioSource>().Play();
	}

	public void Opened()
	{
		// Listeners run before opened is saved, so during the event the state still reads closed.
		if (onOpened != null)
			onOpened();
		state.opened = true;
		LevelManager.SetFact(Fact.OpenGates);
	}

	public void StartClosing()
	{
		GetComponent<Animator>().SetTrigger("Close");
		GetComponent<AudioSource>().Play();
	}

	[Serializable]
	public class State : ScriptState
	{
		public bool opened;
	}
}
