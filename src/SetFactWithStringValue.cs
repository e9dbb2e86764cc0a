/*
 * A command that treats a fact's string value as a semicolon-separated set and adds factValue to
 * it.
 */
using UnityEngine;
using System.Linq;

public class SetFactWithStringValue : CommandAction {

	public Fact fact;
	public bool on;
	public bool global;

	public string factValue;

	void Switch(bool on) {	
		// A value that is not a string becomes null here and is treated like an empty one.
		string appealPointsString = LevelManager.GetFactValue(fact) as string;

		Debug.Log("Switch in SetFactWithStringValue");

		if (string.IsNullOrEmpty(appealPointsString))
		{	
			// With no existing value, the fact is set with factValue alone.
			LevelManager.SetFact(fact, on, global, factValue);
			Debug.Log("SetFactWithStringValue new fact set " + factValue);
		} else
		{
			var splitAppealPoints = appealPointsString.Split(';').ToList();
			// Example: existing "a;b" with factValue "c" becomes "a;b;c". With factValue "b"
			// nothing is written, so on and global are not reapplied.
			if(!splitAppealPoints.Contains(factValue))
			{
				splitAppealPoints.Add(factValue);
				string newAppealPointsString = string.Join(";", splitAppealPoints.ToArray());
				LevelManager.SetFact(fact, on, global, newAppealPointsString);
				Debug.Log("SetFactWithStringValue fact value added " + factValue);
			}
		}
	}

	protected override void DoInternal (System.Action then) 
	{
		Switch(on);
		then();
	}
}
