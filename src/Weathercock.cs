/*
 * Swings a vane back and forth: y steps by 2 per frame between -30 and 30, giving a target yaw
 * between -60 and 60 degrees that the rotation eases toward.
 */
using UnityEngine;

public class Weathercock : MonoBehaviour
{
	public Transform ProjHead;
	float y;
	bool reverse;

	void Update()
	{
		if ( ProjHead )
		{
			if ( y == -30 ) reverse = true;
			else if ( y == 30 ) reverse = false;

			y = reverse ? y + 2 : y - 2;

			Quaternion target = Quaternion.Euler( new Vector3( 0, y * -2, 0 ) );
			transform.localRotation = Quaternion.Lerp( transform.localRotation, target, Time.deltaTime * 3 );
		}
	}
}
