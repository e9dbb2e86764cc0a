/*
 * Holds the engine puzzle parts shared by the variants: the main valve, the pipe with its steam
 * effect, the puzzle valves and the engine. The two coroutines give the main valve's responses: a
 * failed start opens it for one second and closes it again, and a successful start leaves it open
 * and starts the engine. IsSolved returns true here; the subclasses override it with their own
 * rules.
 */
using UnityEngine;
using System.Collections;
using HoraceEngine;

public class EnginePuzzle : DieWithGloryScript
{
    [SerializeField] protected Valve mainValve;
    [SerializeField] protected GameObject pipe;
    [SerializeField] protected GameObject steamEffect;
    [SerializeField] protected PuzzleValve[] puzzleValves;
    [SerializeField] protected ShipEngine engine;

    public bool IsMainValvePlaced { get; protected set; }
    public bool IsPipePlaced { get; protected set; }

    public void PlacePipe(bool place)
    {
        IsPipePlaced = place;
        // The steam effect shows exactly when the pipe is absent, and the pipe object shows when
        // it is placed.
        steamEffect.SetActive(!place);
        pipe.SetActive(place);
    }

    public void PlaceMainValve(bool place)
    {
        mainValve.SetVisble(place);
        IsMainValvePlaced = place;
    }

    protected IEnumerator TryToStartEngineRoutine()
    {
        mainValve.Open(true);
        yield return new WaitForSeconds(1.0f);
        mainValve.Open(false);
    }

    protected IEnumerator StartEngineRoutine()
    {
        mainValve.Open(true);
        engine.StartEngine();

        yield return new WaitForSeconds(1.0f);
    }

    public virtual bool IsSolved()
    {
        return true;
    }
}
