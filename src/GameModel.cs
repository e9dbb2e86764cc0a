/*
 * Holds the level model list given to it, stored without copying.
 */
using System.Collections.Generic;

public class GameModel
{
    public readonly List<LevelModel> levels;

    public GameModel(List<LevelModel> levels)
    {
        this.levels = levels;
    }
}
