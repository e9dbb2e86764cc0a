/*
 * Reveals a string into a Text one character every 0.01 real seconds, or all at once through
 * InstantTypeAllText; both paths invoke onFinishTyping and clear typing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using DG.Tweening;
using I2.Loc;

public class SlowTextTyper : MonoBehaviour
{
	public string text;
	public Text textScript;
	public Action onFinishTyping;
	public bool typing;
	
	void Awake()
	{
		textScript = GetComponent<Text> ();
	}

	void OnEnable()
	{
	}

	IEnumerator SlowTypeText()
	{
		typing = true;
		while(true)
		{
			// Progress is read from the label's current length, so "Hi" takes two steps and
			// finishes on the third pass.
			int currentLength = textScript.text.Length;
			if (currentLength < text.Length) 
			{
				currentLength++;
				textScript.text = text.Substring(0, currentLength);
			}
			else
			{
				if (onFinishTyping != null)
				{
					onFinishTyping();
				}
				typing = false;
				yield break;
			}
			yield return StartCoroutine (CoroutineUtilities.WaitForRealTime(0.01f));
		}
	}

	public void TypeText(string text)
	{
		this.text = text;
		textScript.text = string.Empty;
		// Stops a previous run so two typing loops never write the same label.
		StopAllCoroutines ();
		StartCoroutine (SlowTypeText ());
	}
	
	public void InstantTypeAllText()
	{
        textScript.text = text;
		StopAllCoroutines ();
		if (onFinishTyping != null)
		{
			onFinishTyping ();
		}
		typing = false;
	}
}
