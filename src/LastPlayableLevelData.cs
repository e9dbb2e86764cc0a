/*
 * Serializable record of a level and whether it was completed; both constructors start
 * uncompleted, the parameterless one at Level.None.
 */
using System;

[Serializable]
public class LastPlayableLevelData
{
    public Level level;
    public bool isCompleted;

    public LastPlayableLevelData()
    {
        level = Level.None;
        isCompleted = false;
    }

    public LastPlayableLevelData(Level levelName)
    {
        level = levelName;
        isCompleted = false;
    }
}
