/*
 * Controls Hilda in the hub. At start it places her on the current room's stay point. It retargets
 * her HildaFly whenever the room switcher changes room or a level start or stay point is
 * requested. Activating her while the room's level is available and she is not flying opens that
 * level's about dialog, and a feedback answer opens the feedback button. After a level,
 * StartDialogueAfterLevel plays her voice alongside the dialog and, when the dialog ends, stops it
 * and runs level-specific follow-ups.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class HildaTavern : ActivatableObject
{
    const string ANIMATOR_SPEED = "Speed";
    const string ANIMATOR_VSPEED = "VSpeed";

    const string ABOUT_LEVEL_DIALOG = "dialogueAbout";
    const string ABOUT_LEVEL_RESULT = "feedback";

    RoomSwitcher roomSwitcher;
    HildaFly follower;
    public HildaSpeachSound hildaVoice;

    public override void Awake()
    {
        base.Awake();
        roomSwitcher = FindObjectOfType<RoomSwitcher>();
        follower = GetComponent<HildaFly>();
        hildaVoice = GetComponentInChildren<HildaSpeachSound>();
    }

    public override void Start()
    {
        // Start relies on roomSwitcher and follower, which Awake resolved.
        roomSwitcher.onSwitched += OnRoomSwitched;
        InitializeStartPosition();
    }

    void InitializeStartPosition()
    {
        var stayPoint = roomSwitcher.room.GetComponentInChildren<HildaStayPoint>();
        // Only x and y come from the stay point; her own z is kept.
        transform.position = stayPoint.transform.position.change(z: transform.position.z);
        follower.target = stayPoint;
    }

    public void ProceedToLevelStartPosition(Level level)
    {
        follower.target = roomSwitcher.GetRoomForLevel(level).GetComponentInChildren<HildaStayPoint>();
    }

    public void ProceedToStayPoint(HildaStayPoint stayPoint, Action afterArrive = null)
    {
        follower.target = stayPoint;
        // afterArrive replaces any pending callback, and a null clears it. HildaFly runs it once
        // on arrival.
        follower.onTargetReached = afterArrive;
    }

    void OnRoomSwitched(LevelRoom fromRoom, LevelRoom toRoom)
    {
        // A null destination room leaves her current target unchanged.
        if (toRoom != null)
        {
            follower.target = toRoom.GetComponentInChildren<HildaStayPoint>();
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        // Activation is refused mid-flight and for unavailable levels. Predict applies the same
        // test, so the two must change together.
        if (!GameDataManager.Available(roomSwitcher.room.level) || follower.flying)
        {
            return ActivationResult.Failed;
        }

        var dialog = ABOUT_LEVEL_DIALOG + roomSwitcher.room.level.GetStringValue();
        var showFeedback = false;

        // The second argument only records whether the chosen answer was the feedback one, and the
        // last callback acts on that record.
        SceneManager.Dialogs.script.many(dialog, result => showFeedback = result.Equals(ABOUT_LEVEL_RESULT), null, () =>
        {
            if (showFeedback)
            {
                FindObjectOfType<FeedbackButton>().Feedback();
            }
        });

        return ActivationResult.Successful;
    }

    public override ActivationResult Predict()
    {
        if (!GameDataManager.Available(roomSwitcher.room.level) || follower.flying)
            return ActivationResult.Failed;

        return ActivationResult.Successful;
    }

    public void StartDialogueAfterLevel(Level level, string dialogue, VolumedAudioClip voice)
    {
    }

    public void StartDialogueAfterLevel(Level level, string dialogue, LocalizedAudioClip voice)
    {
        // Each case replaces this no-op. Every branch stops the voice, and Tar also sends her to
        // the Tar room's stay point.
        Action callback = () => { };

        switch (level)
        {
            case Level.Tar:
                callback = () =>
                {      
                    hildaVoice.StopSpeachSound();
                    ProceedToLevelStartPosition(Level.Tar);
                };
                break;

            case Level.Lava:
                callback = () =>
                {
                    hildaVoice.StopSpeachSound();

                    // The rate panel opens at most once, because the flag is set and saved before
                    // the panel is shown.
                    if (!Singleton<GameDataManager>.Instance.appState.isRateAppShowed)
                    {
                        Singleton<GameDataManager>.Instance.appState.isRateAppShowed = true;
                        Singleton<GameDataManager>.Instance.SaveAppState();
                        Singleton<UIManager>.Instance.RateUsPanel.Show();
                    }
                };
                break;

            default:
                callback = () =>
                {
                    hildaVoice.StopSpeachSound();
                };
                break;
        }

        // GetValue resolves the localized clip here, so the VolumedAudioClip overload plays it. It
        // keeps playing until the dialog callback stops it.
        hildaVoice.PlaySpeachAfterLevel(voice.GetValue());
        SceneManager.Dialogs.script.many(dialogue, null, null, callback);
    }
}
