/*
 * A door with two saved flags, locked and opened, held in one DoorState instance that SaveToState
 * returns directly. SetLocked and SetOpen act only when the value actually changes, and opening is
 * refused while the door is locked. Opening disables the blocking collider, plays a clip and fires
 * onOpen. Start locks the door unless unlockOnStart is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class HutDoor : DieWithGloryScript
{
    [System.Serializable]
    class DoorState : ScriptState
    {
        public bool isLocked;
        public bool isOpened;
    }

    public UnityEvent onOpen;
    public AudioSource audioSource;
    public AudioClip openingSound;
    public AudioClip unlockSound;
    public bool unlockOnStart;

    [SerializeField]
    private Collider2D collider;
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private DoorState state = new DoorState();

    private const string LOCK_ANIMATOR_BOOL = "Lock";
    private const string OPEN_ANIMATOR_BOOL = "Open";
    //***********************************************************

    public override void Start()
    {
        base.Start();
        // state.isLocked starts false, so with unlockOnStart set this call changes nothing and
        // plays no unlock sound; otherwise it locks the door and sets the animator bool.
        SetLocked(!unlockOnStart);
    }

    //***********************************************************

    public override ScriptState SaveToState()
    {
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var doorState = scriptState as DoorState;
        if (doorState != null)
        {
            // The order matters: SetOpen is ignored while the door is locked, so the lock is
            // applied first and decides whether the saved open value can take effect.
            SetLocked(doorState.isLocked);
            SetOpen(doorState.isOpened);
        }
    }

    //***********************************************************

    public void SetLocked(bool locked)
    {
        if (state.isLocked != locked)
        {
            state.isLocked = locked;
            animator.SetBool(LOCK_ANIMATOR_BOOL, locked);
            if (!locked)
            {
                audioSource.PlayOneShot(unlockSound);
            }
        }
    }

    public void SetOpen(bool open)
    {
        if (!state.isLocked && state.isOpened != open)
        {
            state.isOpened = open;
            // An open door turns its collider off so it no longer blocks; closing turns the
            // collider back on.
            collider.enabled = !open;
            animator.SetBool(OPEN_ANIMATOR_BOOL, open);

            if (open)
            {
                audioSource.PlayOneShot(openingSound);
                onOpen.Invoke();                
            }
        }
    }

    //***********************************************************
}
