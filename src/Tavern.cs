/*
 * Watches dialogue events to launch a level from a tell-story node: a node of type tellStory
 * stores its startLevel name and, once the dialog hangs, shows the tell-story panel. Result
 * strings keep a list of flags, one per variation reported since the last newStory, and the story
 * counts as new when the list is empty or holds any true flag. OK commits the trigger changes,
 * closes the dialog and runs the parsed level; cancel unhangs the dialog and drops the last flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class Tavern : MonoBehaviour 
{
    private string levelName;

    private List<bool> newVariations = new List<bool>();

    private DialogTavern dialogueTavern;

    void Start () 
    {
       DialogManager.onResultNodeEvent += ShowPanel;
       DialogManager.onResultEvent += AnalyzeResults;

		dialogueTavern = FindObjectOfType<DialogTavern>();
	}

    void ShowPanel (JSONNode node) 
    {
        if (node["type"] != null && node["type"].Value == "tellStory")
        {
            levelName = node["startLevel"].Value;
            DialogManager.WaitUntilDialogHanged()
                .Then(() => Singleton<UIManager>.Instance.TellStoryPanel.Show(IsNewStory(), node["enemy"].Value, OkAction, CancelAction));
        }
    }

    private void AnalyzeResults(string result)
    {
        if (result == "newStory")
        {
            ClearVariationsList();
        }
        else if (result == "newVariation")
        {
            newVariations.Add(true);
        }
        else if(result == "completedVariation")
        {
            newVariations.Add(false);
        }
    }

    /// <summary>
    /// Results newVariation then completedVariation give [true, false], so the story is new;
    /// completedVariation alone gives [false], so it is not.
    /// </summary>
    private bool IsNewStory()
    {
        if (newVariations.Count == 0)
        {
            return true;
        }

        for (int i = 0; i < newVariations.Count; i++)
        {
            if (newVariations[i])
            {
                return true;
            }
        }

        return false;
    }

    private void OkAction ()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        dialogueTavern.CommitTriggerChangeTransaction();
        DialogManager.Close().Then(() =>
        {
            // levelName must match a Level member name, or Enum.Parse throws.
            Singleton<LevelManager>.Instance.RunLevel((Level)Enum.Parse(typeof(Level), levelName), () => Singleton<UIManager>.Instance.LoadingScreen.proceedToNextLevel);
        });
    }

    private void CancelAction()
    {
        DialogManager.Unhang().Done();
        RemoveLastVariationResult();
    }

    private void OnDestroy()
    {
        DialogManager.onResultNodeEvent -= ShowPanel;
        DialogManager.onResultEvent -= AnalyzeResults;
    }

    private void ClearVariationsList()
    {
        newVariations.Clear();
    }

    private void RemoveLastVariationResult()
    {
        if (newVariations.Count > 0)
        {
            newVariations.RemoveAt(newVariations.Count - 1);
        }
    }
}
