/*
 * Plays the first captain variant, a chain of feeding, drinking and sleeping steps gated by
 * inventory items and level facts. Before he sleeps, activation tries these in order: take a full
 * plate, then take a full mug once he is fed, then repeat the drink request, then give the request
 * dialog once the key is found, then give the key or intro dialog. The mug path keeps him busy
 * until the drink animation ends and the drunk dialog closes; after that he walks off and
 * CaptainSendToSleep is set. From then on, only the valve story remains.
 */
using UnityEngine;
using System;

public class OldCaptainVar1 : OldCaptain
{
	/// <summary>
	/// Set after eating and saved; it unlocks the drink step and the repeated want-drink dialog.
	/// </summary>
	bool isFull;
    /// <summary>
    /// Set only when the intro dialog finishes, and saved, so the key dialog needs one full intro
    /// first.
    /// </summary>
    bool introDialogPlayed;
    const string INTRO_DIALOG = "introCapDialog";
    const string KEY_DIALOG = "keyCapDialog";
    const string KEY_RESULT = "key";
    const string WANT_DRINK_DIALOG = "capWantDrink";
    const string VALVE_STORY_DIALOG = "capValveStory";
    const string DRUNK_CAP_DIALOG = "capDrunk";
    const string REQUEST_DIALOG = "capRequest";

    [Serializable]
    class State : ScriptState
    {
        public bool isFull, introDialogPlayed;
    }

	protected override ActivationResult ActivateInternal()
	{
        if (!isBusy)
        {
            if (LevelManager.ContainsFact(Fact.CaptainSendToSleep))
            {
                if (LevelManager.ContainsFact(Fact.ValveDialog_1))
                {
                    DialogManager.RunDialog(VALVE_STORY_DIALOG);
                    // The smile plays only on the first valve story, because ValveDialog_2 is set
                    // straight after.
                    if (!LevelManager.ContainsFact(Fact.ValveDialog_2))
                        SceneManager.vikingControl.SmileAfterDialog();
                    LevelManager.SetFact(Fact.ValveDialog_2, true);
                    return ActivationResult.Dialog;
                }
            }
            else
            {
                if (SceneManager.inventory.Contains(ItemName.FULL_PLATE))
                {
                    Eat();
                    SceneManager.inventory.Spend(ItemName.FULL_PLATE, true);
                    isFull = true;
                    DialogManager.RunDialog(WANT_DRINK_DIALOG);
                    return ActivationResult.PartialSuccess;
                }
                else if (isFull && SceneManager.inventory.Contains(ItemName.FULL_MUG))
                {
                    SceneManager.inventory.Spend(ItemName.FULL_MUG, true);
                    // isBusy is not saved. It blocks activation from the mug hand-over until the
                    // drunk dialog closes and GoToSleep runs.
                    isBusy = true;
                    Drink(() =>
                          {
                              DialogManager.RunDialog(DRUNK_CAP_DIALOG, null, null,
                                  () =>
                                  {
                                      GoToSleep();
                                      isBusy = false;
                                  });
                          }
                    );
                    return ActivationResult.Successful;
                }
                else if (isFull)
                {
                    DialogManager.RunDialog(WANT_DRINK_DIALOG);
                    return ActivationResult.Successful;
                }
                else if (LevelManager.ContainsFact(Fact.KeyFounded))
                {
                    DialogManager.RunDialog(REQUEST_DIALOG);
                    return ActivationResult.SecondaryDialog;
                }
                else
                {
                    if (LevelManager.ContainsFact(Fact.FoundCaptainChest) && introDialogPlayed)
                    {
                        DialogManager.RunDialog(KEY_DIALOG, (res) =>
                            {
                                // Recorded whatever answer the player picks; only the key result
                                // completes the chest quest and starts the key quest.
                                LevelManager.SetFact(Fact.AskedCaptainAboutkey, true);
                                if (res == KEY_RESULT)
                                {
                                    LevelManager.SetFact(Fact.KnowWhereKey, true);
                                    QuestManager.CompleteQuestWithName(QuestName.FindWayToOpenChest);
                                    QuestManager.AddQuest(QuestName.FindKeyFromChest);
                                    SceneManager.vikingControl.Smile();
                                }
                            });
                        return ActivationResult.Dialog;
                    }
                    else
                    {
                        DialogManager.RunDialog(INTRO_DIALOG, null, null, () => introDialogPlayed = true);
                        return ActivationResult.SecondaryDialog;
                    }
                }
            }
        }
        return ActivationResult.Failed;
	}

    [ContextMenu("Go to sleep")]
    void GoToSleep()
    {
        // Setting this fact first switches all later activations to the valve branch.
        LevelManager.SetFact(Fact.CaptainSendToSleep, true);
        Walk();
        walker.StartWalk(false);
    }

    public override ActivationResult Predict()
    {
        if (!isBusy)
        {
            if (LevelManager.ContainsFact(Fact.CaptainSendToSleep))
            {
                if (LevelManager.ContainsFact(Fact.ValveDialog_1))
                    return ActivationResult.Dialog;
            }
            else
            {
                if (SceneManager.inventory.Contains(ItemName.FULL_PLATE))
                    return ActivationResult.PartialSuccess;
                else if (isFull && SceneManager.inventory.Contains(ItemName.FULL_MUG))
                    return ActivationResult.Successful;
                else if (LevelManager.ContainsFact(Fact.KeyFounded))
                    return ActivationResult.SecondaryDialog;
                else
                {
                    if (LevelManager.ContainsFact(Fact.FoundCaptainChest) && introDialogPlayed)
                        return ActivationResult.Dialog;
                    else
                        return ActivationResult.SecondaryDialog;
                }
            }
        }
        return ActivationResult.Failed;
    }

    /// <summary>
    /// A state of another type leaves both flags unchanged.
    /// </summary>
    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            isFull = state.isFull;
            introDialogPlayed = state.introDialogPlayed;
        }
    }

    public override ScriptState SaveToState()
    {
        // A fresh State is built on each save, so later changes do not alter an earlier snapshot.
        return new State() { isFull = isFull, introDialogPlayed = introDialogPlayed };
    }
}
