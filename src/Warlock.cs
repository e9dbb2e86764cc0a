/*
 * An NPC whose activation steps through three dialogues based on saved flags. First it runs a meat
 * dialogue once. Then it runs a magnet dialogue until the magnet is given, switching to a shortcut
 * dialogue from the fifth try on. After that only the common dialogue runs. Attack faces a target
 * and triggers the attack animation, whose AttackAnimationEvent plays the soul-steal effect on
 * that target. Shot and ShotUp only trigger animations, and ShotAnimationEvent plays the effect
 * sound.
 */
using System.Linq;
using UnityEngine;

public class Warlock : ActivatableNPC
{
    public AudioSource audioSource;
    public AudioClip effectSound;
    public AudioClip laughSound;
    
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private StealSoulEffect stealSoulEffect;
    
    private GameObject target;

    private const string DRUNK_ANIMATOR_BOOL = "Drunk";
    private const string TALK_ANIMATOR_BOOL = "Talk";
    private const string LAUGH_ANIMATOR_TRIGGER = "Laugh";
    private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
    private const string MAGNET_RESULT = "magnet";
    private const string SHOT_ANIMATOR_TRIGGER = "Shot";
    private const string SHOT_UP_ANIMATOR_TRIGGER = "ShotUp";

    /// <summary>
    /// Counts 0 to 3 give the full magnet dialogue, so the first four magnet dialogues are full and
    /// the fifth and later ones use the shortcut.
    /// </summary>
    private const byte MAGNET_RETRIES = 4;

    private WarlockState state = new WarlockState();

    /// <summary>
    /// Drunk is not part of WarlockState, so it is not saved or restored.
    /// </summary>
    public bool Drunk { get; private set; }

    protected override ActivationResult ActivateInternal()
    {
        if (!state.talkedAboutMeat)
        {
            RunMeatDialogue();
            // The meat dialogue returns SecondaryDialog and the magnet dialogue returns Dialog;
            // Predict checks in the same order.
            return ActivationResult.SecondaryDialog;
        }
        if (!state.gaveMagnet)
        {
            MagnetDialog();
            return ActivationResult.Dialog;
        }

        RunCommonDialogue();
        return ActivationResult.SecondaryDialog;
    }

    public override ActivationResult Predict()
    {
        if (!state.talkedAboutMeat)
        {
            return ActivationResult.SecondaryDialog;
        }
        
        if (!state.gaveMagnet)
        {
            return ActivationResult.Dialog;
        }
        
        return ActivationResult.SecondaryDialog;
    }

    public void Laugh()
    {
        animator.SetTrigger(LAUGH_ANIMATOR_TRIGGER);
        audioSource.PlayOneShot(laughSound);
    }

    private void MakeDrunk()
    {
        Drunk = true;
        animator.SetBool(DRUNK_ANIMATOR_BOOL, true);
        SceneManager.Dialogs.script.many("warlockMagnet");
    }

    private void MagnetDialog()
    {
        animator.SetBool(TALK_ANIMATOR_BOOL, true);

        SceneManager.Dialogs.script.many(
            state.magnetRetries < MAGNET_RETRIES ? "warlockMagnet" : "warlockShortcut", 
            result =>
            {
                // Only a dialogue result equal to MAGNET_RESULT gives the magnet; any other result
                // just ends the dialogue.
                if (result == MAGNET_RESULT)
                {
                    GiveMagnet();
                }
            }, 
            null,
            after: () =>
            {
                animator.SetBool(TALK_ANIMATOR_BOOL, false);
                // Incremented in after, so it counts every finished magnet dialogue, including the
                // one that gives the magnet; as a byte it wraps to 0 after 255.
                state.magnetRetries++;
            });
    }
    
    private void GiveMagnet()
    {
        Item magnet = new Item(ItemName.MAGNET);
        // The magnet is picked and, when a fishing rod is held, spent again at once, so the player
        // ends up with the combined rod instead of both parts.
        SceneManager.inventory.Pick(magnet, false);
        SceneManager.vikingControl.SmileAfterDialog();
        
        state.gaveMagnet = true;

        Item fishingRodInInventory =
            SceneManager.inventory.items.FirstOrDefault(otherItem => otherItem.Name == ItemName.FISHING_ROD);
        
        if (fishingRodInInventory != null)
        {
            SceneManager.inventory.Spend(ItemName.MAGNET);
            SceneManager.inventory.Spend(fishingRodInInventory, false);
            SceneManager.inventory.Pick(new Item(ItemName.MAGNET_FISHING_ROD));
        }
    }

    private void RunCommonDialogue()
    {
        animator.SetBool(TALK_ANIMATOR_BOOL, true);

        SceneManager.Dialogs.script.many(
            "warlockCommon",
            after: () => animator.SetBool(TALK_ANIMATOR_BOOL, false));
    }
    
    private void RunMeatDialogue()
    {
        animator.SetBool(TALK_ANIMATOR_BOOL, true);

        SceneManager.Dialogs.script.many(
            "warlockMeat",
            after: () => animator.SetBool(TALK_ANIMATOR_BOOL, false));
        
        // The flag is set as soon as the dialogue starts, not when it ends.
        state.talkedAboutMeat = true;
    }
    
    #region SaveLoadService
    
    public override ScriptState SaveToState()
    {
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as WarlockState;
    }
    
    #endregion

    public void Attack(GameObject effectTarget)
    {
        // The target is kept until the attack animation's event fires, which uses it and then
        // clears it.
        target = effectTarget;
        FlipToTarget(target);
        animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
    }
    
    public void Shot(GameObject effectTarget)
    {
        animator.SetTrigger(SHOT_ANIMATOR_TRIGGER);
    }
    
    public void ShotUp()
    {
        animator.SetTrigger(SHOT_UP_ANIMATOR_TRIGGER);
    }

    /// <summary>
    /// Called from the attack animation; with no stored target only the sound plays.
    /// </summary>
    private void AttackAnimationEvent()
    {
        if (target != null)
        {
            stealSoulEffect.PlayEffect(target);
        }

        audioSource.PlayOneShot(effectSound);
        target = null;
    }

    private void ShotAnimationEvent()
    {
        audioSource.PlayOneShot(effectSound);
    }

    private void FlipToTarget(GameObject targ)
    {
        // The horizontal offset is negated, reduced to a unit sign, multiplied by the current x
        // scale and compared with transform.right, and any mismatch mirrors the x scale. Example
        // with unit scale and no rotation: a target 3 units to the right gives (-1,0,0), which
        // differs from right (1,0,0), so the x scale becomes -1. Calling again then gives (1,0,0),
        // and the scale is left alone.
        Vector3 vectorToTarget = targ.transform.position - transform.position;
        Vector3 checker = Vector3.Scale(vectorToTarget, Vector2.left);
        checker.Normalize();
        
        checker = Vector3.Scale(checker, transform.localScale);
        if (transform.right != checker)
        {
            transform.localScale =Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
        }
    }

    [System.Serializable]
    private class WarlockState : ScriptState
    {
        public bool talkedAboutMeat;
        public bool gaveMagnet;
        public byte magnetRetries;
    }
}
