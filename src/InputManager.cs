/*
 * Keeps the active input source strategy and a player input handler strategy, and swaps the
 * handler to match the viking's current moving mode. Initialize has to run first, because Update
 * and LateUpdate use the strategies without null checks. Each frame while a level model exists,
 * Update hands input processing to the source strategy. LateUpdate then replaces the handler if
 * its type does not fit the moving mode. A replacement resets the outgoing handler and switches
 * the source strategy's recognizers by the new handler's name. Pause changes also reset the
 * current handler.
 */
using System;
using UnityEngine;

[Prefab("InputManager")]
public class InputManager : Singleton<InputManager>
{
	private InputSourceStrategy inputStrategy;

	private PlayerInputHandlerStrategy handler;

	/// <summary>
	/// Both static properties go through the singleton instance, so they read and write that
	/// instance's fields.
	/// </summary>
	public static InputSourceStrategy InputStrategy
	{
		get
		{
			return Singleton<InputManager>.Instance.inputStrategy;
		}
		set
		{
			Singleton<InputManager>.Instance.inputStrategy = value;
		}
	}

	public static PlayerInputHandlerStrategy InputHandler
	{
		get
		{
			return Singleton<InputManager>.Instance.handler;
		}
	}

	/// <summary>
	/// When no handler is passed, the ground handler is the starting one, and LateUpdate may
	/// replace it on the next frame.
	/// </summary>
	public void Initialize(InputSourceStrategy strategy, PlayerInputHandlerStrategy inputHandler = null)
	{
		inputStrategy = strategy;
		if (inputHandler == null)
		{
			handler = new PlayerOnGroundStrategy();
		}
		else
		{
			handler = inputHandler;
		}
		inputStrategy.ConfigureInputSources();
		// The lambda reads InputHandler when the pause event fires, so it resets whichever handler
		// is current then.
		TimeManager.onPauseChanged += (paused) => InputHandler.ResetHandler();
	}

	public void LateUpdate()
	{
		if (Singleton<LevelManager>.Instance.levelModel != null)
		{
			AssureCorrectHandler();
		}
	}

	public void Update()
	{
		if (Singleton<LevelManager>.Instance.levelModel != null)
		{
			inputStrategy.HandleInputsOnUpdate();
		}
	}

	/// <summary>
	/// The check uses `is`, so a handler of a type derived from T counts as a match and is kept.
	/// </summary>
	private void AssureHandler<T>() where T : PlayerInputHandlerStrategy, new()
	{
		if (!(handler is T))
		{
			ChangeHandlerStratery(new T());
		}
	}

	private void AssureCorrectHandler()
	{
		// None, Ground and Dead all map to the ground handler, and any unlisted mode throws.
		switch (SceneManager.viking.GetComponent<VikingMovingMode>().MovingMode())
		{
			case CharacterMovingMode.None:
				AssureHandler<PlayerOnGroundStrategy>();
				break;
			case CharacterMovingMode.Ground:
				AssureHandler<PlayerOnGroundStrategy>();
				break;
			case CharacterMovingMode.Rope:
				AssureHandler<PlayerOnRopeStrategy>();
				break;
			case CharacterMovingMode.Ladder:
				AssureHandler<PlayerOnLadderStrategy>();
				break;
			case CharacterMovingMode.Dialog:
				AssureHandler<PlayerInDialogueStrategy>();
				break;
			case CharacterMovingMode.Mount:
				AssureHandler<PlayerOnMountStrategy>();
				break;
			case CharacterMovingMode.Battle:
				AssureHandler<PlayerInBattleStrategy>();
				break;
			case CharacterMovingMode.MovingPlatform:
				AssureHandler<PlayerOnFlyingPlatformStrategy>();
				break;
			case CharacterMovingMode.Thinking:
				AssureHandler<SomeCharacterThinkingStrategy>();
				break;
			case CharacterMovingMode.JumpingMushrooms:
				AssureHandler<PlayerOnMushroomsStrategy>();
				break;
			case CharacterMovingMode.Dead:
				AssureHandler<PlayerOnGroundStrategy>();
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// The outgoing handler is reset before the field is overwritten, and the recognizers are then
	/// chosen by the new handler's HandlerName.
	/// </summary>
	private void ChangeHandlerStratery(PlayerInputHandlerStrategy strategy)
	{
		InputHandler.ResetHandler();
		handler = strategy;
		inputStrategy.ChangeRecognizersForPlayerHandler(strategy.HandlerName);
	}
}
