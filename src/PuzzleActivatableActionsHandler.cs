/*
 * A distance-based handler for engine puzzle variations. It shows actions only when a pipe is
 * placed, no variation is solved and the puzzle camera is not focused. Update drops the camera
 * focus once the viking walks away or any variation is solved.
 */
using UnityEngine;
using GameEvents;

public class PuzzleActivatableActionsHandler : ActivatableActionsHandler
{
	[SerializeField]
	EnginePuzzle[] puzzleVariations;
	[SerializeField]
	CameraOffer cameraOffer;

	protected override bool IsVisible()
	{
		return base.IsVisible() && !IsPuzzleFocused() && !AnyPuzzleSolved() && AnyPuzzlePipeFixed();
	}

	protected override void Update()
	{
		base.Update();
		// Focus is cleared only when it is set, so the camera setter is not written every frame.
		if (!Close() || AnyPuzzleSolved())
		{
			if (IsPuzzleFocused())
			{
				FocusPuzzle(false);
			}
		}
	}

	bool AnyPuzzleSolved()
	{
		for (int i = 0; i < puzzleVariations.Length; i++)
		{
			// Null entries in the variations array are skipped.
			if (puzzleVariations[i] != null && puzzleVariations[i].IsSolved())
			{
				return true;
			}
		}

		return false;
	}

	bool AnyPuzzlePipeFixed()
	{
		for (int i = 0; i < puzzleVariations.Length; i++)
		{
			if (puzzleVariations[i] != null && puzzleVariations[i].IsPipePlaced)
			{
				return true;
			}
		}

		return false;
	}
	
	public void FocusPuzzle(bool focus)
	{
		// The focus state is the camera offer's setter itself, with no separate flag.
		cameraOffer.valueSetter.Active = focus;
	}

	public bool IsPuzzleFocused()
	{
		return cameraOffer.valueSetter.Active;
	}
}
