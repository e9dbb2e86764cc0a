/*
 * Shared base for the green knight variants. Each variant supplies SeeViking and ReadyToChallenge,
 * and this class turns readiness into activation and runs the challenge sequence. Challenge walks
 * the viking to challengePoint and runs a dialog. On "attack" it plays a fight video, puts the
 * viking in battle stance and starts Attack. Attack stores a one-shot callback that
 * KillAnimationEvent, fired from the attack animation, invokes and clears.
 */
using UnityEngine;

// This class contains the shared implementation for different green knights.
// Methods and fields that are specific to a knight variation are
// in the GreenKnightVarX.cs files instead.
public abstract class GreenKnight : ActivatableObject
{
    [System.Serializable]
    public class GreenKnightState: ScriptState 
    {
        public bool attacking;
        /// <summary>
        /// Starts true; the variants clear it when the knight leaves his starting position.
        /// </summary>
        public bool onStart = true;
    }

    public Animator globalAnimator;
    public Animator localAnimator;

    /// <summary>
    /// Holds at most one pending callback, so a second Attack before the animation event replaces
    /// the first.
    /// </summary>
    private System.Action OnLastAttackDoneAction;
    public StayPoint challengePoint;

    public GreenKnightState state;

    public abstract void SeeViking();
    public abstract bool ReadyToChallenge();

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as GreenKnightState;
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public virtual void OffTheHorse() {}

    protected override ActivationResult ActivateInternal()
    {
        if (ReadyToChallenge()) 
        {
            Challenge();
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    public override bool Ready()
    {
        return ReadyToChallenge();
    }

    protected virtual string ChallengeDialogKey() 
    {
        return "greenKnightChallenge";
    }

    public void Challenge()
    {
        // Filled by the dialog's result callback and read in its completion callback, so the
        // choice is known once the dialog ends. "leave" or any other result does nothing.
        var dialogResult = string.Empty;

        challengePoint.WalkByAI(delegate
        { 
            SceneManager.Dialogs.script.many(
                ChallengeDialogKey(),
                result => dialogResult = result,
                null,
                delegate 
                {
                    if (dialogResult == "leave") {}
                    else if (dialogResult == "attack") 
                    {
                        SceneManager.vikingControl.LockControlsBy(this);

                        FindObjectOfType<VideoPlayer>().PlayVideo("Movies/GreenKnightFight", true, true, delegate 
                        {
                            SceneManager.vikingControl.BattleStance(true);

                            Attack(delegate
                            {
                                // Example: a RedKnight trigger value of RedKnightSurvives gives
                                // the KilledByGreenKnight death; any other value gives the
                                // variation-2 death.
                                var hitSucceeded = LevelManager.Instance.GetTriggerValue(TriggerName.RedKnight) == StoryEventName.RedKnightSurvives;
                                var eventName = hitSucceeded ? StoryEventName.KilledByGreenKnight : StoryEventName.KilledByGreenKnightInFightVariation2;

                                SceneManager.viking.GetComponent<VikingDeath>().Die(eventName);
                                localAnimator.SetBool("Explode", true);
                                GetComponent<GreenKnightSound>().PlayDeathSound();
                            });
                        });
                    }
                }
            );
        }, false);
    }

    public void Attack(System.Action onAttackDoneAction = null)
    {
        state.attacking = true;
        OnLastAttackDoneAction = onAttackDoneAction;
        localAnimator.SetBool("Attack", true);
    }

    public void KillAnimationEvent()
    {
        state.attacking = false;
        localAnimator.SetBool("Attack", false);

        // Cleared after the call, so a repeated animation event does not run the same callback
        // again.
        if (OnLastAttackDoneAction != null)
        {
            OnLastAttackDoneAction();
            OnLastAttackDoneAction = null;
        }
    }
}
