/*
 * Scrolls every child BackgroundPart along x by speed each frame. When a part's x drops below
 * minX, it is placed after its previous part, so the strip loops endlessly. Speed must be negative
 * for any part to wrap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundGenerator : MonoBehaviour
{
	public float speed;
	public float minX;
	float partsOffset;
	public BackgroundPart[] parts;

	void Awake () 
	{
		parts = GetComponentsInChildren<BackgroundPart>(); 
		StartMoving();
	}

	public void StartMoving()
	{
		// Stopping first keeps only one MoveBacks loop alive, since two would double the scroll
		// speed.
		StopAllCoroutines();
		StartCoroutine( MoveBacks() );
	}

	public void StopMoving()
	{
		StopAllCoroutines();
	}

	IEnumerator MoveBacks()
	{
		while ( true )
		{
			for ( int i = 0; i < parts.Length; i++ )
			{
				Vector3 delta = new Vector3( speed, 0, 0 ) * Time.deltaTime;
				parts[i].transform.position += delta;

				if ( parts[i].transform.position.x < minX )
				{
					// The wrapped part takes its previous part's x plus the stored gap, and its y
					// and z are reset to 0.
					parts[i].transform.position = new Vector3( parts[i].previousPart.transform.position.x + parts[i].previosPartOffset, 0, 0 );
				}
			}

			yield return new WaitForEndOfFrame();
		}
	}
}
