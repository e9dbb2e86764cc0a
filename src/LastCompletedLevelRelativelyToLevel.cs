/*
 * Condition that compares the most recently completed level, taken from the completion history,
 * with a chosen level using the selected operator.
 */
using System.Linq;
using UnityEngine;

public class LastCompletedLevelRelativelyToLevel : Condition
{
    public Level level;
    public Equality equality;

    public override bool Satisfied()
    {
        // With an empty history, LastOrDefault yields Level's default value, which is then
        // compared like any other.
        Level lastCompleted = Singleton<GameDataManager>.Instance.LevelCompletionHistory().LastOrDefault();
        switch (equality)
        {
            case Equality.Equals:
                return lastCompleted == level;
            case Equality.Greater:
                return lastCompleted > level;
            case Equality.Less:
                return lastCompleted < level;
            case Equality.NotEquals:
                return lastCompleted != level;
            case Equality.GreaterOrEquals:
                return lastCompleted >= level;
            case Equality.LessOrEquals:
                return lastCompleted <= level;
            default:
                // An Equality value outside the declared cases is never satisfied.
                return false;
        }
    }

    public enum Equality
    {
        Equals, Greater, Less, NotEquals, GreaterOrEquals, LessOrEquals
    }
}
