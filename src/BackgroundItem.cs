using UnityEngine;

/// <summary>
/// Scrolls by speed each frame and jumps back to spawn_position once past finish_value along
/// direction.
/// </summary>
public class BackgroundItem : MonoBehaviour {

	public Vector3 spawn_position;

	public Vector3 speed;

	public float finish_value;
	public Direction direction = Direction.z_minus;

	public float error;

	public enum Direction{ x_minus, y_minus,z_minus,x_plus,y_plus,z_plus};
	void Respawn()
	{
		int axis = (int)direction % 3;
		Vector3 pos = transform.localPosition;
		pos[axis] = spawn_position[axis] + error;
		transform.localPosition = pos;
	}
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition += speed * Time.deltaTime;
		if( direction == Direction.x_minus && transform.localPosition.x < finish_value || 
			direction == Direction.y_minus && transform.localPosition.y < finish_value || 
			direction == Direction.z_minus && transform.localPosition.z < finish_value ||
			direction == Direction.x_plus && transform.localPosition.x > finish_value ||
			direction == Direction.y_plus && transform.localPosition.y > finish_value ||
			direction == Direction.z_plus && transform.localPosition.z > finish_value )
		{
			// The overshoot shifts the respawn position along the direction axis; e.g. x = -10.3
			// with finish_value -10 gives error -0.3. The other axes are kept.
			error = transform.localPosition[(int)direction % 3] - finish_value;
			Respawn();
		}
	}
}
