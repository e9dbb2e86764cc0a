/*
 * Base for Variative objects that deactivate and destroy themselves during Tune when Exists
 * returns false.
 */
using UnityEngine;

public abstract class ExistsDependingOnStory : Variative 
{
	protected abstract bool Exists();

	public override void Tune ()
	{
		if (!Exists()) 
		{
			gameObject.SetActive (false);
			Destroy(gameObject);
		}
	}
}
