/*
 * Links a background part to the part before it and, when no offset is set, measures the x gap to
 * it at Awake.
 */
using UnityEngine;

public class BackgroundPart : MonoBehaviour
{
	public BackgroundPart previousPart;
	[Tooltip("If zero then will compute automaticly!")]
	public float previosPartOffset;

	void Awake()
	{
		if ( previosPartOffset == 0 && previousPart != null )
		{  
			previosPartOffset = transform.position.x - previousPart.transform.position.x;
		}
	}
}
