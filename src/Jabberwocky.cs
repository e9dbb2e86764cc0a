/*
 * An NPC wrapper that exposes the animator triggers (Birth, Lick, Roar, Walk, Run, Idle) and a
 * z-rotation setter as single calls. It also has a Visible flag that toggles every object in parts
 * together. Visibility is the only saved state, and Start shows the parts unless hideByDefault is
 * set. The roar clip is played only by PlayRoarSoundAnimationEvent, not by Roar itself.
 */
using UnityEngine;

public class Jabberwocky : ActivatableNPC
{
    [System.Serializable]
    class State : ScriptState
    {
        public bool isVisible;
    }

    public WayPointWalker walker;
    [SerializeField]
    protected AudioClip roarSound;
    [SerializeField]
    protected AudioSource audioSource;

    [SerializeField]
    protected Animator animator;
    [SerializeField]
    private GameObject[] parts;
    [SerializeField]
    private bool hideByDefault = false;

    private bool m_visible;
    public bool Visible
    {
        get 
        {
            return m_visible;
        }
        set
        {
            // The backing flag is set even when parts is null, so SaveToState still records the
            // requested visibility.
            m_visible = value;
            if(parts != null)
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i].SetActive(value);
                }
            }
        }
    }

    private const string IDLE_ANIMATOR_TRIGGER = "Idle";
    private const string ROAR_ANIMATOR_TRIGGER = "Roar";
    private const string LICK_ANIMATOR_TRIGGER = "Lick";
    private const string WALK_ANIMTOR_TRIGGER = "Walk";
    private const string RUN_ANIMTOR_TRIGGER = "Run";
    private const string BIRTH_ANIMATOR_TRIGGER = "Birth";

    //***********************************************************

    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as State;
        if (state != null)
        {
            Visible = state.isVisible;
        }
    }

    public override ScriptState SaveToState()
    {
        return new State()
        {
            isVisible = Visible
        };
    }

    //***********************************************************

    public override void Start()
    {
        base.Start();
        Visible = !hideByDefault;
    }

    //***********************************************************

    public void Birth()
    {
        animator.SetTrigger(BIRTH_ANIMATOR_TRIGGER);
    }

    public void Lick()
    {
        animator.SetTrigger(LICK_ANIMATOR_TRIGGER);
    }

    public void Roar()
    {
        animator.SetTrigger(ROAR_ANIMATOR_TRIGGER);
    }

    public void Walk()
    {
        animator.SetTrigger(WALK_ANIMTOR_TRIGGER);
    }

    public void Run()
    {
        animator.SetTrigger(RUN_ANIMTOR_TRIGGER);
    }

    public void Idle()
    {
        animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
    }

    public void SetRotation(float ang)
    {
        // Replaces the whole local rotation with a pure z-rotation in degrees, so any existing x
        // or y rotation is discarded.
        this.transform.localEulerAngles = new Vector3(0, 0, ang);
    }
    
    protected void PlayRoarSoundAnimationEvent()
    {
        // Does nothing when no audio source is assigned.
        if (audioSource != null)
        {
            audioSource.PlayOneShot(roarSound);
        }
    }


    //***********************************************************
}
