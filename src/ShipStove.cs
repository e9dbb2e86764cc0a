/*
 * Lets the player cook porridge at the stove with an empty plate, porridge and milk, turning them
 * into a full plate and completing the bard's quest. Activation fails once the quest fact is set,
 * or when the Jabberwocky and bard triggers hold the predator and dislike values. With all three
 * items it runs a cooking activity; otherwise it opens a dialog. Predict repeats the checks
 * without side effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipStove : ActivatableObject
{
    [SerializeField]
    private VolumedAudioClip cookSound;
    private const string PORRIDGE_DIALOGUE = "porridgeDialog";

    protected override ActivationResult ActivateInternal()
    {
        // The predator-and-dislike combination blocks cooking even when the quest hasn't started.
        if (LevelManager.ContainsFact(Fact.QuestPorridge) ||
            (Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Jabberwocky) == StoryEventName.PredatorJabberWocky &&
            Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Bard) == StoryEventName.BardDislike))
        {
            return ActivationResult.Failed;
        }

        if (SceneManager.inventory.Contains(ItemName.EMPTY_PLATE) &&
            SceneManager.inventory.Contains(ItemName.PORRIDGE) &&
            SceneManager.inventory.Contains(ItemName.MILK))
        {
            // The fact is set before the activity plays, so from here both methods return Failed
            // even while the animation runs.
            LevelManager.SetFact(Fact.QuestPorridge, true);
            SceneManager.vikingControl.LockControlsBy(this);
            SceneManager.inventory.HandleAnimationItems(false, ItemName.PORRIDGE, ItemName.MILK, ItemName.FULL_PLATE, ItemName.PAN_CAP);
            // Items are spent and the full plate picked only in the completion callback, after
            // which a weapon is selected and controls return.
            StartCoroutine(ShowActivity(null, null, ItemName.FULL_PLATE, null, () =>
            {
                CookPorridge();
                SceneManager.inventory.DeselectAnimationItems();
                SceneManager.inventory.SelectAnyWeapon();
                SceneManager.vikingControl.UnlockControls(this);
            }, new List<VolumedAudioClip>{cookSound}));
            return ActivationResult.Successful;
        }
        else
        {
            SceneManager.Dialogs.script.many(PORRIDGE_DIALOGUE);
            return ActivationResult.Dialog;
        }
    }

    public override ActivationResult Predict()
    {
        if (LevelManager.ContainsFact(Fact.QuestPorridge) ||
            (Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Jabberwocky) == StoryEventName.PredatorJabberWocky &&
            Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Bard) == StoryEventName.BardDislike))
        {
            return ActivationResult.Failed;
        }

        if (SceneManager.inventory.Contains(ItemName.EMPTY_PLATE) &&
            SceneManager.inventory.Contains(ItemName.PORRIDGE) &&
            SceneManager.inventory.Contains(ItemName.MILK))
        {
            return ActivationResult.Successful;
        }
        else
        {
            return ActivationResult.Dialog;
        }
    }

    private void CookPorridge()
    {
        SceneManager.inventory.Spend(ItemName.EMPTY_PLATE);
        SceneManager.inventory.Spend(ItemName.MILK);
        SceneManager.inventory.Spend(ItemName.PORRIDGE);
        SceneManager.inventory.Pick(ItemName.FULL_PLATE);
        QuestManager.CompleteQuestWithName(QuestName.CookPorridgeForBard);
    }
}
