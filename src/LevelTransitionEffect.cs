/*
 * Base for level transition effects that report when their transition has finished.
 */
using UnityEngine;


public abstract class LevelTransitionEffect : MonoBehaviour
{
	public abstract bool IsTransitionDone { get; set; }

}
