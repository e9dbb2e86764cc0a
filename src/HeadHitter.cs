/*
 * Holds a StoryEventName in its death field and has no behaviour of its own.
 */
using UnityEngine;

public class HeadHitter : MonoBehaviour
{
	public StoryEventName death;
}
