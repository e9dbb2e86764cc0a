using System;

/// <summary>
/// A story event that ends a level, possibly leading to a next level.
/// </summary>
public class EndingModel : StoryEventModel
{
    private readonly Level nextLevelName;
    public readonly bool isDeath;

    public Level NextLevelName
    {
        // Worked out from the current saved game state on every read.
        get { return getNextLevel(GameDataManager.Instance.gameState); }
    }

    public readonly Func<GameState, bool> available;
    private readonly Func<GameState, Level> getNextLevel;

    public EndingModel(StoryEventName name, bool isFinishingEnding = true, string description = "", Level altLevelName = Level.None, Func<GameState, bool> openedPrecondition = null, Func<GameState, Level> altLevelSelector = null) :
        base(name, description)
    {
        nextLevelName = altLevelName;
        // isFinishingEnding tells whether the ending finishes the hero (a death); whether it
        // finishes the level is IsFinishingEnding(), from the next level.
        isDeath = isFinishingEnding;
        this.available = openedPrecondition ?? (gameState => true);
        // Without a custom resolver the next level is the fixed constructor value.
        this.getNextLevel = altLevelSelector ?? (gameState => nextLevelName);
    }

    // A Finishing Ending is an ending that finishes the Level when activated 
    public bool IsFinishingEnding()
    {
        return !NextLevelName.Equals(Level.None);
    }
}
