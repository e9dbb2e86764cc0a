/*
 * Runs the tavern scene that follows a finished level: on Start, when the last played level is
 * marked completed, it picks the viking's thought, Sigurd's line and Hilda's reply for that level
 * from story trigger values. Most branches chain callbacks: the thought plays first, its
 * completion starts Sigurd's dialogue and voice, and that dialogue's end stops the speech sound
 * and hands Hilda her dialogue key and voice through StartDialogueAfterLevel. Awake must find the
 * ThinkingViking and HildaTavern before Start uses them, and without a ThinkingViking on the
 * viking no branch runs. After level one only, a handler on DialogManager results also plays
 * Hilda's later voice parts as her dialogue reports them.
 */
using UnityEngine;

public class IntroTavern : MonoBehaviour
{
    public VideoPlayer videoPlayer;
	
	/// <summary>
	/// Looked up on the viking in Awake; every level branch in Start is skipped while it is null.
	/// </summary>
	ThinkingViking thinkingViking;
	/// <summary>
	/// First HildaTavern found in the scene; it walks to its stay point, runs the after-level
	/// dialogue and plays Hilda's voice parts.
	/// </summary>
	HildaTavern hilda;

	/// <summary>
	/// Hilda's level one reply has three voice parts: part 1 starts with her dialogue, and parts 2
	/// and 3 are played by onHildaResult when the dialogue reports the matching result strings.
	/// </summary>
	[SerializeField]
	public LocalizedAudioClip hildaLevel1VoicePart1;
	[SerializeField]
	public LocalizedAudioClip hildaLevel1VoicePart2;
	[SerializeField]
	public LocalizedAudioClip hildaLevel1VoicePart3;

	[SerializeField]
	public LocalizedAudioClip sigurdLevel1Voice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel2DragonDeadVoice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel2DragonAliveVoice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel2DragonDeadVoice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel2DragonAliveVoice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel3Voice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel3EggVariationVoice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel3Voice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel4Voice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel4Voice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel5Voice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel5Voice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevel6Voice;
	[SerializeField]
	public LocalizedAudioClip hildaLevel6Voice;

    /// <summary>
    /// Result strings that onHildaResult compares against to pick Hilda's level one voice part 2 or
    /// 3.
    /// </summary>
    string playPart2VoiceResult = "playPart2Voice";
    string playPart3VoiceResult = "playPart3Voice";

	/// <summary>
	/// Dialogue keys passed to the dialog script for Sigurd's line and Hilda's reply per level; the
	/// level 2 keys are chosen by the flower dragon outcome.
	/// </summary>
	[Header("Level 1")]
    public string sigurdLevel1 = "sigurdLineAfterLevel1";
    public string hildaLevel1 = "hildaTavernAfterLevel1";


	[Header("Level 2")]
    public string sigurdLevel2DragonAlive = "sigurdLineAfterLevel2RedKnightAlive";
    public string sigurdLevel2DragonDead = "sigurdLineAfterLevel2RedKnightDead";
    public string hildaLevel2DragonAlive = "hildaTavernAfterLevel2RedKnightAlive";
    public string hildaLevel2DragonDead = "hildaTavernAfterLevel2RedKnightDead";

    
	[Header("Level 3")]
    public string sigurdLevel3 = "sigurdLineAfterLevel3";
    public string sigurdLevel3EggVariation = "sigurdLineAfterLevel3EggVariation";
    public string hildaLevel3 = "hildaTavernAfterLevel3";
    public string hildaLevel3EggVariation = "hildaTavernAfterLevel3EggVariation";

    
	[Header("Level 4")]
    public string sigurdLevel4 = "sigurdLineAfterLevel4";
    public string hildaLevel4 = "hildaTavernAfterLevel4";

    
	[Header("Level 5")]
    public string sigurdLevel5 = "sigurdLineAfterLevel5";
    public string hildaLevel5 = "hildaTavernAfterLevel5";

    
	[Header("Level 6")]
    public string sigurdLevel6 = "sigurdLineAfterLevel6";
    public string hildaLevel6 = "hildaTavernAfterLevel6";

	/// <summary>
	/// Starts as an empty handler; Start replaces it for level one only, and OnDestroy removes
	/// whatever value it holds by then.
	/// </summary>
	System.Action<string> onHildaResult = (string result) =>
	{

	};

	/// <summary>
	/// Both lookups must finish before Start reads them, and SceneManager.viking must already be
	/// set.
	/// </summary>
	void Awake()
	{
		thinkingViking = SceneManager.viking.GetComponent<ThinkingViking>();
		hilda = FindObjectOfType<HildaTavern>();
	}

	/// <summary>
	/// Starts Sigurd's voice only when one is given, then runs the dialogue key with afterDialogue
	/// as its after callback; with a null voice, as when neither level 2 dragon outcome is set, the
	/// dialogue runs without a voice.
	/// </summary>
	void SigurdAfterLevelDialogue(string dialogue, LocalizedAudioClip voice, System.Action afterDialogue)
	{
		if (voice != null)
			SceneManager.vikingSpeachSound.PlayIWillTellYouSound(voice.GetValue());
		SceneManager.Dialogs.script.many(dialogue, after: afterDialogue);
	}

	/// <summary>
	/// Overload for a clip that is already a VolumedAudioClip; it passes the clip straight to the
	/// speech sound.
	/// </summary>
	void SigurdAfterLevelDialogue(string dialogue, VolumedAudioClip voice, System.Action afterDialogue)
	{
		SceneManager.vikingSpeachSound.PlayIWillTellYouSound(voice);
		SceneManager.Dialogs.script.many(dialogue, after: afterDialogue);
	}

	void Start ()
	{
		// Only a completed level starts a scene; otherwise Start does nothing.
		if (Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted)
		{
			switch (Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level)
			{
			// Level one: the viking falls asleep, wakes after his thought, and Hilda walks to her
			// stay point before Sigurd speaks.
			case Level.Tar:

				if (thinkingViking != null)
				{
					SceneManager.vikingControl.FallAsleep();

                    // Replaces the empty handler so later dialogue results play Hilda's voice
                    // parts; on part 3 it unsubscribes itself, as no further part follows.
                    onHildaResult = (string result) =>
                        {
                            if (result.Equals(playPart2VoiceResult))
                            {
                                hilda.hildaVoice.PlaySpeachAfterLevel(hildaLevel1VoicePart2);
                            }
                            else if (result.Equals(playPart3VoiceResult))
                            {
                                hilda.hildaVoice.PlaySpeachAfterLevel(hildaLevel1VoicePart3);
                                DialogManager.onResultEvent -= onHildaResult;
                            }
                        };

                    // The same delegate instance is removed on part 3 and in OnDestroy, so either
                    // removal matches this subscription.
                    DialogManager.onResultEvent += onHildaResult;

                    // Only this branch passes speachSound: true to Think; every other level passes
                    // false.
                    thinkingViking.Think(Thoughts.TAVERN_AFTER_LEVEL_1, false, () =>
					{
						LevelManager.SetFact(Fact.WokeUpInTavern, true);
                        SceneManager.vikingControl.WakeUp();
						// The stay point is searched under this object; Hilda walks there while
						// controls are locked.
						HildaStayPoint hildaStayPoint = GetComponentInChildren<HildaStayPoint>();
						// The lock is keyed by this object and holds through Hilda's walk and
						// Sigurd's line, released just before Hilda's dialogue starts.
						SceneManager.vikingControl.LockControlsBy(this);

						hilda.ProceedToStayPoint(hildaStayPoint, () => 
						{
							SigurdAfterLevelDialogue(sigurdLevel1, sigurdLevel1Voice, () =>
							{
								SceneManager.vikingControl.UnlockControls(this);
								// Sigurd's voice is stopped before Hilda's dialogue and voice part
								// 1 begin.
								SceneManager.vikingSpeachSound.StopSpeachSound();
								hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaLevel1, hildaLevel1VoicePart1);
							});
						});

					}, true, true, speachSound: true);
				}

				break;
			// The thought follows the red knight outcome, while both dialogues and voices follow
			// the flower dragon outcome; the two triggers are read independently.
			case Level.Lava:
				if (thinkingViking != null)
				{
					// Stays NONE when the red knight trigger holds neither outcome, and Think
					// still runs with it.
					Thoughts level2Thoughts = Thoughts.NONE;

                    // With neither dragon outcome set, these stay empty and no voice plays.
                    string sigurdDialogue = string.Empty;
                    LocalizedAudioClip sigurdVoice = null;
                    string hildaDialogue = string.Empty;
                    LocalizedAudioClip hildaVoice = null;

                    if (LevelManager.Instance.GetTriggerValue(TriggerName.RedKnight) == StoryEventName.RedKnightDies)
                    {
                        level2Thoughts = Thoughts.TAVERN_AFTER_LEVEL_2_RK_DIES;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.RedKnight) == StoryEventName.RedKnightSurvives)
                    {
                        level2Thoughts = Thoughts.TAVERN_AFTER_LEVEL_2_RK_SURVIVES;
                    }

                    // A spared dragon selects the alive lines and voices for both speakers, a
                    // killed dragon the dead ones.
                    if (LevelManager.Instance.GetTriggerValue(TriggerName.FlowerDragon) == StoryEventName.SparedDragon)
                    {
                        sigurdDialogue = sigurdLevel2DragonAlive;
                        sigurdVoice = sigurdLevel2DragonAliveVoice;
                        hildaDialogue = hildaLevel2DragonAlive;
                        hildaVoice = hildaLevel2DragonAliveVoice;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.FlowerDragon) == StoryEventName.KilledDragon)
                    {
                        sigurdDialogue = sigurdLevel2DragonDead;
                        sigurdVoice = sigurdLevel2DragonDeadVoice;
                        hildaDialogue = hildaLevel2DragonDead;
                        hildaVoice = hildaLevel2DragonDeadVoice;
                    }

                    thinkingViking.Think(level2Thoughts, false, () =>
					{
						SigurdAfterLevelDialogue(sigurdDialogue, sigurdVoice, () => 
						{
							SceneManager.vikingSpeachSound.StopSpeachSound();
							hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaDialogue, hildaVoice);
						});

					}, true, true, speachSound: false);
				}
				break;
			case Level.Mushrooms:
				if (thinkingViking != null)
				{
					// The egg variation needs both a surviving red knight and the egg variation
					// trigger; Sigurd then speaks at once without a thought, and Hilda's level 3
					// dialogue is not started.
					if (
                        LevelManager.Instance.GetTriggerValue(TriggerName.RedKnight) == StoryEventName.RedKnightSurvives &&
                            LevelManager.Instance.GetTriggerValue(TriggerName.EggVariation) == StoryEventName.EggVariation
                    )
					{
						SigurdAfterLevelDialogue(sigurdLevel3EggVariation, sigurdLevel3EggVariationVoice, () =>
							{
								SceneManager.vikingSpeachSound.StopSpeachSound();
							});
					}
					else
					{
						// Otherwise the hamster thought, Sigurd's level 3 line and Hilda's reply
						// run in the usual chain.
						thinkingViking.Think(Thoughts.TAVERN_AFTER_LEVEL_3_HAMSTER, false, () => 
						{
							SigurdAfterLevelDialogue(sigurdLevel3, sigurdLevel3Voice, () =>
							{
								SceneManager.vikingSpeachSound.StopSpeachSound();
								hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaLevel3, hildaLevel3Voice);
							});

						}, true, true, speachSound: false);
					}
				}
				break;
			case Level.Jabberwocky:
				if (thinkingViking != null) 
				{
					// Herbivorous gives the bard-dead thought and predator the bard-alive one; any
					// other value leaves NONE, and the spoken lines are the same either way.
					Thoughts level4Thoughts = Thoughts.NONE;
                    if (LevelManager.Instance.GetTriggerValue(TriggerName.Jabberwocky) == StoryEventName.HerbivorousJabberWocky)
                    {
                        level4Thoughts = Thoughts.TAVERN_AFTER_LEVEL_4_BARD_DEAD;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.Jabberwocky) == StoryEventName.PredatorJabberWocky)
                    {
                        level4Thoughts = Thoughts.TAVERN_AFTER_LEVEL_4_BARD_ALIVE;
                    }

					thinkingViking.Think(level4Thoughts, false, () =>
					{
						SigurdAfterLevelDialogue(sigurdLevel4, sigurdLevel4Voice, () =>
						{
							SceneManager.vikingSpeachSound.StopSpeachSound();
							hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaLevel4, hildaLevel4Voice);
						});
						
					}, true, true, speachSound: false);
				}
				break;
			case Level.FlyingShip:
				if (thinkingViking != null)
				{
					Thoughts level5Thoughts = Thoughts.NONE;
                    // Zoi-alive needs either a broken staff with the vampire not met, or no
                    // warlock event with the vampire killed; a warlock fight gives Zoi-dead; any
                    // other mix, such as no warlock event with the vampire not met, leaves NONE.
                    if((LevelManager.Instance.GetTriggerValue(TriggerName.Warlock) == StoryEventName.WarlockStaffBroken && LevelManager.Instance.GetTriggerValue(TriggerName.VampireOnShip) == StoryEventName.VampireNotEncountered) || (LevelManager.Instance.GetTriggerValue(TriggerName.Warlock) == StoryEventName.None && LevelManager.Instance.GetTriggerValue(TriggerName.VampireOnShip) == StoryEventName.VampireKilled))
                    {
                        level5Thoughts = Thoughts.TAVERN_AFTER_LEVEL_5_ZOI_ALIVE;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.Warlock) == StoryEventName.WarlockFight)
                    {
                        level5Thoughts = Thoughts.TAVERN_AFTER_LEVEL_5_ZOI_DEAD;
                    }

					thinkingViking.Think(level5Thoughts, false, () =>
					{
						SigurdAfterLevelDialogue(sigurdLevel5, sigurdLevel5Voice, () =>
						{
							SceneManager.vikingSpeachSound.StopSpeachSound();
							hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaLevel5, hildaLevel5Voice);
						});
						
					}, true, true, speachSound: false);
				}
				break;
			case Level.Vampire:
				if (thinkingViking != null)
				{
					// The thought names a different side than the one attacked: undead attacked
					// gives alliance win, orcs gives elves, elves gives orcs, alliance gives
					// undeads; no match leaves NONE.
					Thoughts level6Thoughts = Thoughts.NONE;
                    if (LevelManager.Instance.GetTriggerValue(TriggerName.ArmyAttacked) == StoryEventName.UndeadArmyAttacked)
                    {
                        level6Thoughts = Thoughts.TAVERN_AFTER_LEVEL_6_ALLIANCE_WIN;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.ArmyAttacked) == StoryEventName.OrcsArmyAttacked)
                    {
                        level6Thoughts = Thoughts.TAVERN_AFTER_LEVEL_6_ELVES_WIN;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.ArmyAttacked) == StoryEventName.ElvesArmyAttacked)
                    {
                        level6Thoughts = Thoughts.TAVERN_AFTER_LEVEL_6_ORCS_WIN;
                    }
                    else if (LevelManager.Instance.GetTriggerValue(TriggerName.ArmyAttacked) == StoryEventName.AllianceArmyAttacked)
                    {
                        level6Thoughts = Thoughts.TAVERN_AFTER_LEVEL_6_UNDEADS_WIN;
                    }

					thinkingViking.Think(level6Thoughts, false, () =>
					{
						SigurdAfterLevelDialogue(sigurdLevel6, sigurdLevel6Voice, () =>
						{
							SceneManager.vikingSpeachSound.StopSpeachSound();
							hilda.StartDialogueAfterLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level, hildaLevel6, hildaLevel6Voice);
						});
						
					}, true, true, speachSound: false);
				}

				break;
			}
		}
	}

	protected void OnDestroy()
	{
        // Removes the level one handler if the scene ends before part 3; for other levels it
        // removes a handler that was never added, which does nothing.
        DialogManager.onResultEvent -= onHildaResult;
	}
}
