/*
 * Counts the time since the player first saw the tribe, advancing only after SetTribeSeen. Each
 * call to UpdateTribeQueue hides one member from the end of the array per full 60 seconds counted.
 * The timer and the seen flag are saved and restored.
 */
using UnityEngine;

public class Tribe : DieWithGloryScript
{
    public Aborigen[] tribe;
    private const float HIDE_TIME = 60;

    private float timer;
    private bool isSeenByPlayer;

    public void UpdateTribeQueue()
    {
        // Example: a timer of 150 gives 150 / 60 = 2.5, cut to 2, so the last two members are
        // hidden; the clamp keeps the count within the array length.
        int count = (int) (timer / HIDE_TIME);
        count = Mathf.Clamp(count, 0, tribe.Length);

        for (int i = tribe.Length - 1; i >= tribe.Length - count; i--)
        {
            tribe[i].SetVisible(false);
        }
    }

    public void SetTribeSeen()
    {
        isSeenByPlayer = true;
    }

    #region Unity messages

    private void Update()
    {
        if (isSeenByPlayer)
        {
            timer += Time.deltaTime;
        }
    }

    #endregion

    protected override void LoadFromState(ScriptState scriptState)
    {
        TribeState state = scriptState as TribeState;
        isSeenByPlayer = state.isSeen;
        timer = state.timer;
    }

    public override ScriptState SaveToState()
    {
        return new TribeState
        {
            isSeen = isSeenByPlayer,
            timer = timer
        };
    }

    [System.Serializable]
    private class TribeState : ScriptState
    {
        public bool isSeen;
        public float timer;
    }
}
