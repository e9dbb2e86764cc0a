/*
 * On load, runs the base restore and then disables the assigned SepiaTone image effect.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class SepiaSaver : DieWithGloryScript
{
	public SepiaTone sepia;

	override protected void LoadFromState(ScriptState scriptState) 
    {
		base.LoadFromState(scriptState);
		sepia.enabled = false;
	}	

	public override void Awake()
    {
        base.Awake();
    }
}
