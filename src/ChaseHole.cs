/*
 * Pushes the assigned mesh along z by offsetZ on each MakeActions call; repeated calls add up, and
 * nothing happens without a mesh.
 */
using UnityEngine;

public class ChaseHole : MonoBehaviour
{
	public GameObject meshObject;
	public float offsetZ;

	public void MakeActions()
	{
		if ( meshObject != null )
		{
			meshObject.transform.position = new Vector3( meshObject.transform.position.x, meshObject.transform.position.y, meshObject.transform.position.z + offsetZ );
		}
	}
}
