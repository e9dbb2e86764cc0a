/*
 * Chooses the level's music track through a small set of states and asks the audio manager to
 * crossfade to it. The state starts as default in Awake, turns to enemy music on the third ship
 * attack fact, and turns to battle music whenever the spyglass effect raises its event. The
 * current state is saved, and loading replays it with a crossfade but leaves the audio manager's
 * default clip unchanged.
 */
using UnityEngine;
using System;

public class MusicControllerLevel5 : DieWithGloryScript
{
    public AudioSource audioSource;
    public AudioClip defaultMusic;
    public AudioClip battleMusic;
    public AudioClip enemyMusic;
    public AudioClip attentionMusic;
    public SpyGlassEffect spyGlassEffect;

    const float MUSIC_CROSSFADE_DURATION = 0.5f;

    [Serializable]
    class State : ScriptState
    {
        public MusicState musicState;
    }
    State state = new State();

    public override ScriptState SaveToState()
    {
        return state;
    }

    public override void Awake()
    {
        base.Awake();
        SwitchLevelMusicState(MusicState.DEFAULT, true);
    }

    void OnEnable()
    {
        // These subscriptions pair with the removals in OnDisable; the null check there covers a
        // level manager that no longer exists.
        LevelManager.Instance.OnFactDone += ReactToFact;
        spyGlassEffect.OnEnableEffect += PlayBattleMusic;
    }

    void OnDisable()
    {
        if(LevelManager.Instance != null)
            LevelManager.Instance.OnFactDone -= ReactToFact;
        spyGlassEffect.OnEnableEffect -= PlayBattleMusic;
    }

    void ReactToFact(Fact fact)
    {
        switch (fact)
        {
            case Fact.ThirdShipAttack:
                SwitchLevelMusicState(MusicState.ENEMY, true);
                break;
            default:
                break;
        }
    }

    void PlayBattleMusic(bool play)
    {
        SwitchLevelMusicState(MusicState.BATTLE, true);
    }

    enum MusicState : byte
    {
        DEFAULT,
        BATTLE,
        ENEMY,
        ATTENTION
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        SwitchLevelMusicState(state.musicState);
    }

    void SwitchLevelMusicState(MusicState ms, bool setAsDefault = false)
    {
        // The state is recorded before the clip is picked, so a save taken during the half-second
        // crossfade already holds the new state.
        state.musicState = ms;
        AudioClip nextAudioClip = null;
        switch (state.musicState)
        {
            case MusicState.BATTLE:
                nextAudioClip = battleMusic;
                break;
            case MusicState.ENEMY:
                nextAudioClip = enemyMusic;
                break;
            case MusicState.ATTENTION:
                nextAudioClip = enemyMusic;
                break;
            default:
                nextAudioClip = defaultMusic;
                break;
        }
        AudioManager.Instance.ChangeMusic(nextAudioClip, MUSIC_CROSSFADE_DURATION, true);
        // Switches made during play also become the audio manager's default clip; loading passes
        // false and leaves the default untouched.
        if (setAsDefault)
        {
            AudioManager.Instance.SetDefaultAudioClip(nextAudioClip);
        }
    }
}
