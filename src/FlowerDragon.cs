/*
 * Dragon NPC driven by level facts. It sleeps until the player wakes it with the horn, and
 * entering the animator's DragonWakedUp state marks it awake and unlocks controls. After it has
 * been introduced, a choice dialog leads to sparing or killing it, each gated by the declared
 * story event and ending the level. Only the fight flag is saved; whether it sleeps or is awake is
 * rebuilt from facts on load.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FlowerDragon : ActivatableNPC
{
    private const string DIE_ANIMATOR_TRIGGER = "Die";
    private const string WAKE_ANIMATOR_TRIGGER = "WakeUp";
    private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
    private const string SLEEP_ANIMATOR_STATE = "Sleep";

    [SerializeField]
    private Collider2D collider;

    private Animator animator;
    private bool fight;

    public Transform fightPos;
    public StayPoint actionPoint;
    public StayPoint goAwayPoint;

    public CameraOffer dragonCameraOffer;
  
    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as DragonState;
        fight = state.fight;

        // Three cases: with neither fact it sleeps; waking but not yet woken replays WakeUp; woken
        // goes straight to DragonAwake without the wake trigger.
        if (!LevelManager.ContainsFact(Fact.DragonWakedUp) && !LevelManager.ContainsFact(Fact.DragonWakingUp))
        {
            animator.Play(SLEEP_ANIMATOR_STATE);
            GetComponent<DragonSound>().StartPlayingSleepSound();
        } 
        else 
        {
            if (LevelManager.ContainsFact(Fact.DragonWakingUp) && !LevelManager.ContainsFact(Fact.DragonWakedUp))
            {
                WakeUp(); 
            }
            else if (LevelManager.ContainsFact(Fact.DragonWakedUp))
            {
                DragonAwake();
            }
        }
    }

    public override ScriptState SaveToState()
    {
        return new DragonState
        {
            fight = fight
        };
    }

    public override void Awake()
    {
        animator = GetComponent<Animator>();
        // Entering that animator state finishes the wake-up through DragonWakedUp.
        animator.GetBehaviour<DragonWakedUp>().onStateEnter += DragonWakedUp;

        base.Awake();
    }

    protected override ActivationResult ActivateInternal()
    {
        // Every branch runs after the WalkByAI to actionPoint completes; the method itself returns
        // Successful at once.
        actionPoint.WalkByAI(() =>
        {
            // The first visit only introduces the dragon and completes the FindDragon quest.
            if (!LevelManager.ContainsFact(Fact.DragonIntroduced))
            {
                SceneManager.Dialogs.script.many("nearDragon", result =>
                {
                    LevelManager.SetFact(Fact.DragonIntroduced);
                    QuestManager.CompleteQuestWithName(QuestName.FindDragon);
                });
            }
            else if (!LevelManager.ContainsFact(Fact.DragonWakedUp) && SceneManager.inventory.Contains(ItemName.HORN))
            {
                // DragonWakingUp is set before the activity so that a reload during it replays
                // WakeUp. Controls are locked at the start of the activity and unlocked later in
                // DragonWakedUp, not in its end callback.
                SceneManager.inventory.HandleAnimationItems(false, new ItemName[] { ItemName.HORN });
                LevelManager.SetFact(Fact.DragonWakingUp);
                StartCoroutine(ShowActivity(() => SceneManager.vikingControl.LockControlsBy(this), null, ItemName.HORN, WakeUp, () =>
                {
                    SceneManager.inventory.DeselectAnimationItems();
                    SceneManager.inventory.SelectAnyWeapon();
                }, null));
            }
            else
            {
                // Any other case, including not yet having the horn: the attackDragon dialog plays
                // the first time, then the choice dialog follows.
                if (LevelManager.ContainsFact(Fact.DragonTalkedFirstTime))
                {
                    RunChoiceDialog();
                }
                else
                {
                    SceneManager.Dialogs.script.many("attackDragon", null, null, () =>
                    {
                        LevelManager.SetFact(Fact.DragonTalkedFirstTime);
                        RunChoiceDialog();
                    });
                }
            }
        });

        return ActivationResult.Successful;
    }

    /// <summary>
    /// Mirrors the activation branches for the caller: Dialog before the introduction, ItemUse
    /// while the horn can still wake the dragon, Successful once it is awake, and Failed otherwise.
    /// </summary>
    public override ActivationResult Predict()
    {
        if (!LevelManager.ContainsFact(Fact.DragonIntroduced))
        {
            return ActivationResult.Dialog;
        }

        if (SceneManager.inventory.Contains(ItemName.HORN) && !LevelManager.ContainsFact(Fact.DragonWakedUp) && !LevelManager.ContainsFact(Fact.DragonWakingUp))
        {
            return ActivationResult.ItemUse;
        }

        if (LevelManager.ContainsFact(Fact.DragonWakedUp))
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    private void WakeUp()
    {
        GetComponent<DragonSound>().PlayWakingSound();
        animator.SetTrigger(WAKE_ANIMATOR_TRIGGER);
    }

    private void DragonWakedUp()
    {
        DragonAwake();
        // Controls stay locked until the promise from FindOpponent resolves.
        SceneManager.vikingControl.FindOpponent().Then(() => SceneManager.vikingControl.UnlockControls(this));
    }

    private void DragonAwake()
    {
        LevelManager.SetFact(Fact.DragonWakedUp);
        GetComponent<DragonSound>().StartPlayingIdleSound();
    }

    private void DragonDie()
    {
        animator.SetTrigger(DIE_ANIMATOR_TRIGGER);
        GetComponent<DragonSound>().PlayDeathSound();
    }

    private void RunChoiceDialog()
    {
        // Stays empty unless the dialog reports a result; only "spare" and "try kill" lead
        // anywhere, and any other result does nothing.
        string choiceResult = string.Empty;

        SceneManager.Dialogs.script.many("dragonChoice", result =>
        {
            choiceResult = result;
        }, null, () =>
        {
            if (choiceResult != null)
            {

                switch (choiceResult)
                {
                    case "spare":
                        // With any weapon in the inventory the choice is carried out; without one
                        // the player is sent to find a weapon.
                        if (SceneManager.inventory.Contains((ItemType x) => x.isWeapon))
                        {
                            Spare();
                        }
                        else
                        {
                            SendForWeaponForSpare();
                        }
                        break;

                    case "try kill":
                        if (SceneManager.inventory.Contains((ItemType x) => x.isWeapon))
                        {
                            Kill();
                        }
                        else
                        {
                            SendForWeapon();
                        }
                        break;
                }
            }
        });
    }

    private void SendForWeapon()
    {
        SceneManager.Dialogs.script.many("noWeapon");
        QuestManager.AddQuest(QuestName.FindWeaponForDragon);
    }

    private void SendForWeaponForSpare()
    {
        string choiceResult = string.Empty;

        SceneManager.Dialogs.script.many("noWeaponSpare", result =>
        {
            choiceResult = result;
        }, null, () =>
        {
            // Choosing "spare without weapon" reruns this dialog, and each run adds the
            // FindWeaponForDragon quest again.
            if (choiceResult == "spare without weapon")
            {
                SendForWeaponForSpare();
            }           
        });

        QuestManager.AddQuest(QuestName.FindWeaponForDragon);
    }

    public void Attack()
    {
        animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
    }
    
    private void Spare()
    {
        // If CheckDeclaredEvent fails, the method returns without ending the level.
        if (!Singleton<LevelManager>.Instance.CheckDeclaredEvent(TriggerName.FlowerDragon, StoryEventName.SparedDragon, Fail.DRAGON_KILL))
        {
            return;
        }

        Singleton<LevelManager>.Instance.FinishLevelWithEnding(StoryEventName.SparedDragon, true);
        SceneManager.vikingControl.LockControlsBy(this);
    }

    private void Kill()
    {
        if (!Singleton<LevelManager>.Instance.CheckDeclaredEvent(TriggerName.FlowerDragon, StoryEventName.KilledDragon, Fail.DRAGON_SPARE))
        {
            return;
        }
        
        fight = false;
        SceneManager.vikingControl.BattleStance(true);
        
        // Controls are locked and the death animation starts only in the video's finish callback.
        FindObjectOfType<VideoPlayer>().PlayVideo("Movies/DragonFight_1_1",
            true, true, () =>
            {
                SceneManager.vikingControl.LockControlsBy(this);
                DragonDie();
            }, true);
    }

    /// <summary>
    /// Activates the dragon camera offer, leaves battle stance and, once the WalkByAI to
    /// goAwayPoint completes, ends the level with the KilledDragon ending.
    /// </summary>
    private void DieAnimationEvent()
    {
        dragonCameraOffer.valueSetter.Active = true;
        SceneManager.vikingControl.BattleStance(false);
        this.goAwayPoint.WalkByAI(() =>
        {
            Singleton<LevelManager>.Instance.FinishLevelWithEnding(StoryEventName.KilledDragon, true);
        }, false);
    }
    

    /// <summary>
    /// Serializable snapshot holding only the fight flag.
    /// </summary>
    [Serializable]
    public class DragonState : ScriptState
    {
        public bool fight;
    }

}
