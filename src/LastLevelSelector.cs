/*
 * Debug UI for the saved last playable level. Start fills the dropdown with every Level value and
 * shows the stored level and completion flag. The dropdown and toggle callbacks then write the
 * chosen values back into game state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class LastLevelSelector : MonoBehaviour {
    public Dropdown dropdown;
    public Toggle toggle;

    List<Level> Levels() {
        return System.Enum.GetValues(typeof(Level)).Cast<Level>().ToList();
    }

    Level LastLevel {
        get {
            return Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level;
        }
        set {
            // Only this setter creates LastPlayableLevelData when it is null. The LastLevel getter
            // and Completed read and write the existing object directly.
            if (Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData == null) {
                Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData = new LastPlayableLevelData();
            }
            Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level = value;
        }
    }

    bool Completed {
        get {
            return Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted;
        }
        set {
            Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted = value;
        }
    }

    void Start() {
        dropdown.options = Levels().Select(level => new Dropdown.OptionData(level.ToString())).ToList();
        dropdown.value = Levels().IndexOf(LastLevel);
        toggle.isOn = Completed;
    }
    public void OnSelect() {
        // The options come from Levels() in enum declaration order, so the dropdown index maps
        // straight back to the same Level.
        LastLevel = Levels()[dropdown.value];
    }

    public void OnCheck(bool on) {
        Completed = on;
    }
}
