/*
 * Second knight variant, who waits at his start until Frighten makes him flee. FinishRun,
 * forwarded from the parent folder, then marks him off start, so he can be challenged by a viking
 * with a weapon. While he is at the start, seeing the viking opens a blocking dialog: leaving
 * walks the viking away, and attacking ends in death. Path movement runs on the parent's animator,
 * held at speed 0 until the flight begins.
 */
using UnityEngine;

public class GreenKnightVar2 : GreenKnight
{
    public override void Awake()
    {
        base.Awake();

        localAnimator = GetComponent<Animator>();
        globalAnimator = transform.parent.GetComponent<Animator>();

        globalAnimator.speed = 0f;
    }

    public override void SeeViking()
    {
        // Once the run has finished, SeeViking does nothing.
        if (state.onStart)
        {
            SceneManager.Dialogs.script.many(
                "greenKnightBlockDeath",
                delegate(string result) 
                {
                    if (result == "leave")
                    {
                        SceneManager.viking.GetComponent<AIController>().AutoMoveTo(GameObject.Find("VikingAutoTargetWhenBlocked"));
                    }

                    else if (result == "attack")
                    {
                        Attack(delegate
                        {
                            SceneManager.vikingDeath.Die(StoryEventName.KilledByGreenKnight);
                        });

                        SceneManager.viking.GetComponent<Move>().enabled = false;  
                    }
                }
            );
        }
    }

    public override bool ReadyToChallenge()
    {
        // Among the shown code only FinishRun clears onStart, so a challenge needs the finished
        // run plus any weapon.
        return !state.onStart && SceneManager.inventory.Contains(item => item.isWeapon);
    }

    protected override string ChallengeDialogKey()
    {
        return "greenKnightChallengeVar2";
    }

    public void Frighten()
    {
        localAnimator.SetBool("Run", true);
        localAnimator.SetBool("SeeBees", true);

        // Half a second after the run pose starts, the path animation is released and the bee-seen
        // pose is cleared.
        TimeManager.Wait(0.5f).Then(delegate
        {
            globalAnimator.SetBool("Bees var. 2", true);
            globalAnimator.speed = 1f;
            localAnimator.SetBool("SeeBees", false);
        }).Done();

        LevelManager.SetFact(Fact.KnightNotOnStart);
    }

    public void FinishRun()
    {
        state.onStart = false;
        localAnimator.SetBool("Run", false);
    }
}
