/*
 * Resets world rotation every frame, keeping the object upright despite parent rotation.
 */
using UnityEngine;

public class Erection : MonoBehaviour
{
	public Transform Parent;
	Transform SelfRotate;

	void Start()
	{

	}

	void Update()
	{
		transform.rotation = Quaternion.identity;
	}
}
