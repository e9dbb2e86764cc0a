/*
 * Starts a tavern room's story dialogue when the viking reaches the room's talk point, either by
 * standing within reach of it once per room or through activation, which walks him there by AI.
 * The dialogue key is levelStartDialogue unless the last completed level is at or past this room's
 * level and a conditional entry is satisfied. Sigurd's tell-story voice comes from the room the
 * RoomSwitcher currently holds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using SimpleJSON;

public class LevelRoomCenter : ActivatableObject
{
    public static bool triggersOn = true;
    public string levelStartDialogue;
    public Level roomLevel;
    public GameChapter chapter;
    public bool unlocked = false;
    private const string UNLOCK_LEVELS_DIALOG = "archieUnlockLevels";
    private const string UNLOCK_LEVELS_RESULT = "unlockLevels";
    private const string UNLOCK_SUCCESS_DIALOG = "archieUnlockLevelsSuccess";
    private const string UNLOCK_FAIL_DIALOG = "archieUnlockLevelsFail";

	public List<TavernDialogueByCondition> conditionalDialogues;
	public StayPoint vikingTalkPoint;

	private RoomSwitcher roomSwitcher;

	public override void Awake ()
	{
	    base.Awake();
		// Caches the RoomSwitcher whose current room supplies the voice in RunRoomDialog.
		roomSwitcher = FindObjectOfType<RoomSwitcher>();
	}

	private void PerformRoomActions ()
	{
		RunRoomDialog();
	}

	private void RunRoomDialog()
	{
		string dialogKey = levelStartDialogue;
		// Levels compare by enum order; with an empty history LastOrDefault gives the default
		// Level value, which then decides the comparison.
		var lastCompletedLevel = Singleton<GameDataManager>.Instance.LevelCompletionHistory().LastOrDefault();

		if(lastCompletedLevel >= roomLevel)
		{
			if(conditionalDialogues.Count > 0)
			{
				// The first satisfied entry wins, so list order sets priority; when none is
				// satisfied, levelStartDialogue is kept.
				var dialogByCondition = conditionalDialogues.FirstOrDefault(s => s.condition.Satisfied());

				if(dialogByCondition != null)
				{
					dialogKey = dialogByCondition.dialogueKey;
				}
			}
		}
			
		// The voice comes from the switcher's current room, not from this object's roomLevel.
		SceneManager.vikingSpeachSound.PlayIWillTellYouSound(roomSwitcher.room.sigurdTellStoryVoice.GetValue());
		SceneManager.Dialogs.script.many(dialogKey);
	}

    private void BuyLevelsDialog()
	{
        VideoPlayer videoPlayer = FindObjectOfType<VideoPlayer>();

        if(videoPlayer != null)
        {
            videoPlayer.PlayVideo("Movies/ChapterOne", true, true, () => {

                SceneManager.Dialogs.script.many(UNLOCK_LEVELS_DIALOG, (res) =>
                {
                    if(res.Equals(UNLOCK_LEVELS_RESULT))
                    {
                        Singleton<UIManager>.Instance.PurchasePanel.Show();
                    }
                });

                DRADEROItemsShop.onItemBuy += BuyLevelsDialog;
            });
        }
	}

    private void BuyLevelsDialog(PurchaseItemType purchaseType, PurchaseResult result)
    {
        if(result == PurchaseResult.SUCCESS)
        {
            if(purchaseType == PurchaseItemType.UNLOCK_CHAPTER_ONE)
            {
                SceneManager.Dialogs.script.many(UNLOCK_SUCCESS_DIALOG, after: () => {
                    RunRoomDialog();
                });
            }
        } 
        else 
        {
            if(purchaseType == PurchaseItemType.UNLOCK_CHAPTER_ONE)
            {
                SceneManager.Dialogs.script.many(UNLOCK_FAIL_DIALOG);
            }
        }

        DRADEROItemsShop.onItemBuy -= BuyLevelsDialog;
    }

	void OnTriggerStay2D(Collider2D other)
	{
		// Runs once per room: the visit is recorded before the actions, so later frames fail the
		// IsTavernRoomVisited check; the room's level must also be available.
		if(other.gameObject == SceneManager.viking && !Singleton<GameDataManager>.Instance.IsTavernRoomVisited(roomLevel) && GameDataManager.Available(roomLevel))
			{

			
			// Only horizontal distance counts; the viking must be within 0.2 units of the talk
			// point on x.
			float xDistance = Mathf.Abs((other.transform.position - vikingTalkPoint.transform.position).x);
			if (xDistance < 0.2f)
			{
				// Controls are locked and released within this call, around recording the visit
				// and starting the dialogue.
				SceneManager.vikingControl.LockControlsBy(this);
				
				Singleton<GameDataManager>.Instance.VisitTavernRoom(roomLevel);
				PerformRoomActions();

				SceneManager.vikingControl.UnlockControls(this);

			}
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		// Activation walks the viking to the talk point and runs the room actions on arrival,
		// without recording a visit.
		vikingTalkPoint.WalkByAI(PerformRoomActions);
	    return ActivationResult.Successful;
	}
}

/// <summary>
/// One Inspector entry pairing a dialogue key with the condition that selects it in RunRoomDialog.
/// </summary>
[System.Serializable]
public class TavernDialogueByCondition
{
	public string dialogueKey;
	public Condition condition;
}
