/*
 * Offers an easier fireball section after repeated lava deaths. Start counts FallToLava deaths,
 * and each LoadFromState checks that count and may run a dialog. Choosing the easy answer sets
 * FireballsDisabled and starts Ragnar's help. When Ragnar's help-end animator state exits, every
 * listed spawner is deactivated.
 */
using RSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireballsHelper : DieWithGloryScript
{
    private const string FIREBALLS_DIALOGUE = "ragnarFireballs";
    private const string EASY_FIREBALLS = "easyFireballs";
    public List<FireballsSpawner> spawners;
    /// <summary>
    /// Zero turns the offer off. With 3, the offer comes on every load once three lava deaths are
    /// counted, until one of the blocking facts is set.
    /// </summary>
    public int numberOfAttempts = 3;
    private int deathsFromsFireballs = 0;

    public override void Start()
    { 
        base.Start();
        SceneManager.vikingDeath.OnDeath += (death) => 
        {
            if (death == StoryEventName.FallToLava)
            {
                deathsFromsFireballs++;
            }
        };
        
        SceneManager.ragnar.GetComponent<Animator>().GetBehaviour<RagnarHelpEndState>().onStateExit += DisableFireballs;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        var disableFireballs = false;
        if (numberOfAttempts != 0 && deathsFromsFireballs >= numberOfAttempts 
            && !LevelManager.ContainsFact(Fact.FireballsDisabled) 
            && !LevelManager.ContainsFact(Fact.SigurdFinishedFlightToDragon))
        {
            // The first callback records the chosen option, and the last one acts on it after the
            // dialog ends.
            SceneManager.Dialogs.script.many(FIREBALLS_DIALOGUE, result =>
            {
                disableFireballs = result == EASY_FIREBALLS;
            }, null, () => {
                if (disableFireballs)
                {
                    LevelManager.SetFact(Fact.FireballsDisabled);
                    SceneManager.ragnar.StartHelp();
                }
            });
        }
    }

    private void DisableFireballs()
    {
        foreach (var spawner in spawners)
        {
            Debug.Log(spawner.gameObject.name + "is deactivated from helper");
            spawner.isActivated = false;
        }

        // Unsubscribing here means only the first exit deactivates the spawners.
        SceneManager.ragnar.GetComponent<Animator>().GetBehaviour<RagnarHelpEndState>().onStateExit -= DisableFireballs;
    }
}
