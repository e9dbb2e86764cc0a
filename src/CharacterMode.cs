/*
 * Lists the movement states; subclasses decide the current one. Update copies it into mode each
 * frame, and abilities call MovingMode directly for a fresh answer.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

public enum CharacterMovingMode
{
	None,
	Ground,
	Dialog,
	Rope,
	Ladder,
	Mount,
	JumpingMushrooms,
	Exitmap,
	Dead,
	Thinking,
	MovingPlatform,
	Battle
}

public abstract class CharacterMode : MonoBehaviour
{
	public CharacterMovingMode mode;
	
	public abstract CharacterMovingMode MovingMode();

	private void Update()
	{
		mode = MovingMode();
	}
}
