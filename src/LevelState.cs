/*
 * Keeps only a level name, copied from a LevelModel or left at its default.
 */
using SimpleJSON;
using UnityEngine;

[System.Serializable]
public class LevelState {
    public Level levelName;
    public LevelState (LevelModel levelModel) {
        levelName = levelModel.name;
    }
    public LevelState () {}
}
