/*
 * Loads every footstep clip from the Resources folder named by the surface type's string value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StepSurface : MonoBehaviour {
	public StepSurfaceType type;
	public List<AudioClip> GetSoundsList()
	{
		return Resources.LoadAll<AudioClip>("Sounds/Steps/" + type.GetStringValue()).OfType<AudioClip>().ToList();
	}
}
