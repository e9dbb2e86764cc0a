/*
 * Makes a sequence puzzle in which puzzle valves must be opened in index order, 0 through 4. A
 * valve whose index is one above the last opened valve opens and advances the index; any other
 * valve resets the whole puzzle. The main valve starts the engine only once index 4 is reached;
 * otherwise it runs the need-steam dialog and plays the failed start. The last index is saved
 * along with the pipe and main-valve flags.
 */
using UnityEngine;

public class EnginePuzzleVar1 : EnginePuzzle
{
    const int LAST_VALVE_INDEX = 4;

    public int LastActivatedValveIndex { get; private set; }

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

    public void ActivateValve(PuzzleValve valve)
    {
        // After valves 0 and 1 the index is 1, so valve 2 opens, while pressing valve 4, or valve
        // 1 again, resets the puzzle.
        if (valve.index == LastActivatedValveIndex + 1)
        {
            valve.Open(true);
            LastActivatedValveIndex = valve.index;
        }
        else
        {
            // The reset also closes the valve that was just pressed, and it stops every gear.
            ResetPuzzle();
        }
    }

    public override bool IsSolved()
    {
        return LastActivatedValveIndex == LAST_VALVE_INDEX;
    }

    void ResetPuzzle()
    {
        // -1 makes index 0 the only valve that can start a sequence.
        LastActivatedValveIndex = -1;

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
            mainValvePLaced = IsMainValvePlaced,
            lastActivatedValveIndex = this.LastActivatedValveIndex
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        PuzzleState state = scriptState as PuzzleState;

        if (state != null)
        {
            IsMainValvePlaced = state.mainValvePLaced;
            // PlacePipe is used instead of setting the property, so the steam and pipe objects
            // match the restored flag.
            PlacePipe(state.pipePlaced);
            LastActivatedValveIndex = state.lastActivatedValveIndex;
        }
    }

    [System.Serializable]
    class PuzzleState : ScriptState
    {
        public bool pipePlaced;
        public bool mainValvePLaced;
        public int lastActivatedValveIndex;
    }
}
