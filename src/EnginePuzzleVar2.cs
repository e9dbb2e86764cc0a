/*
 * Makes a toggle puzzle that is solved when every puzzle valve's gear is rotating. Each activation
 * calls Switch on the chosen valve, and Awake starts with all gears stopped and all valves closed.
 * The main valve starts the engine when solved; otherwise it runs the need-steam dialog and plays
 * the failed start. Only the pipe and main-valve flags are saved.
 */
using UnityEngine;

public class EnginePuzzleVar2 : EnginePuzzle
{
    const string DIALOG_NEED_STEAM = "valveNeedSteam";

    public override void Awake()
    {
        base.Awake();
        ResetPuzzle();
    }

    public void ActivateMainValve()
    {
        if (IsSolved())
        {
            StartCoroutine(StartEngineRoutine());
        }
        else
        {
            DialogManager.RunDialog(DIALOG_NEED_STEAM);
            StartCoroutine(TryToStartEngineRoutine());
        }
    }



    public override bool IsSolved()
    {
        // Returns false at the first gear that isn't rotating; with an empty puzzleValves array
        // the loop is skipped and the result is true.
        for (int i = 0; i < puzzleValves.Length; i++)
        {
            if (!puzzleValves[i].gear.IsRotating)
                return false;
        }

        return true;
    }

    public void ActivateValve(PuzzleValve valve)
    {
        valve.Switch();
    }

    void ResetPuzzle()
    {
        for (int i = 0; i < puzzleValves.Length; i++)
        {
            puzzleValves[i].gear.StopRotation();
            puzzleValves[i].Open(false);
        }
    }

    public override ScriptState SaveToState()
    {
        return new PuzzleState
        {
            pipePlaced = IsPipePlaced,
            mainValvePLaced = IsMainValvePlaced
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        PuzzleState state = scriptState as PuzzleState;

        if (state != null)
        {
            IsMainValvePlaced = state.mainValvePLaced;
            // PlacePipe keeps the steam effect and pipe object in step with the restored flag.
            PlacePipe(state.pipePlaced);
        }
    }

    [System.Serializable]
    class PuzzleState : ScriptState
    {
        public bool pipePlaced;
        public bool mainValvePLaced;
    }
}
