/*
 * Handles ladder climbing and saved state. TakeLadder turns off the other movement scripts and
 * gravity, and ReleaseLadder restores them. While on a ladder, Update passes a direction to the
 * ladder each frame.
 */
using System;
using UnityEngine;

public class LadderControl : DieWithGloryScript
{
	private Animator anim;

	public float gravityScaleBackup;

	public Ladder ladder;

	public bool onLadder;

	public int climbDirection;

	public event Action onLadderTaken;
	public event Action onLadderReleased;
	
    private Transform ladderHandle;

	public LadderControlState state;

    protected override void LoadFromState(ScriptState scriptState)
    {
        this.state = (scriptState as LadderControlState);
    }

    public override ScriptState SaveToState()
    {
        // Only the enabled flag is written back into the saved state object.
        this.state.enabled = this.enabled;
        return this.state;
    }

	public override void Awake()
	{
        SceneManager.ladderControl = this;
        base.Awake();
	}

    public override void Start()
	{
        this.ladderHandle = this.transform.Find("LadderHandle");
		this.anim = base.GetComponent<Animator>();
        base.Start();
	}

    void OnEnable()
    {
        CustomInput.onActionTriggered += HandleCustomActions;
    }
    
    void OnDisable()
    {
        CustomInput.onActionTriggered -= HandleCustomActions;
    }

    void HandleCustomActions(InputActionInfo info)
    {
        if (info.action == InputAxises.ReleaseLadder)
        {
            ReleaseLadder();
        }
    }

    private void Update()
    {
        this.anim.SetBool("Ladder", this.onLadder);
        if (this.onLadder)
        {
            this.CheckInputs();
        }
        // Climbing animates while on the ladder if there is vertical input or auto-climb is held.
        this.anim.SetBool("LadderClimbing", (CustomInput.GetAxis(InputAxises.Vertical) != 0f || CustomInput.GetBoolAxis(InputAxises.AutoClimbOnLadder)) && this.onLadder);
    }

    private void CheckInputs()
    {
		if (this.ladder == null)
		{
			return;
		}
        // Auto-climb uses the direction given to TakeLadder; otherwise the sign of the vertical
        // axis gives -1, 0 or 1.
        int movingDir = CustomInput.GetBoolAxis(InputAxises.AutoClimbOnLadder) ? climbDirection : Math.Sign(CustomInput.GetAxis(InputAxises.Vertical));
        ladder.SetVikingSpeed(this.GetComponent<Rigidbody2D>(), movingDir, ladderHandle);
    }

    public void TakeLadder(Ladder ladder, int direction = 0)
    {
        // This guard keeps a second take from overwriting the gravity backup with 0.
        if (onLadder)
        {
            return;
        }

        this.climbDirection = direction;
        this.ladder = ladder;
        this.onLadder = true;
        Debug.Log("TakeLadder");
        SceneManager.vikingControl.enabled = false;
        SceneManager.ropeControl.enabled = false;
        SceneManager.simpleRopeControl.enabled = false;
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        // Gravity is read before it is zeroed so ReleaseLadder can restore it; with zero gravity,
        // the ladder alone sets the speed.
        this.gravityScaleBackup = this.GetComponent<Rigidbody2D>().gravityScale;
        this.GetComponent<Rigidbody2D>().gravityScale = 0f;
		if (this.onLadderTaken != null)
		{
			this.onLadderTaken();
		}
    }

    public void ReleaseLadder(Ladder ladder = null)
	{
		// Releasing twice does nothing, so the controls and gravity are restored only once.
		if (!this.onLadder)
		{
			return;
		}
        this.anim.SetBool("Climbing", false);
        SceneManager.vikingControl.enabled = true;
        SceneManager.ropeControl.enabled = true;
        SceneManager.simpleRopeControl.enabled = true;
        this.onLadder = false;
        Debug.Log("ReleaseLadder");
        this.GetComponent<Rigidbody2D>().gravityScale = this.gravityScaleBackup;
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
		if (this.onLadderReleased != null)
		{
			this.onLadderReleased();
		}
    }

    public void ForgetLadder(Ladder ladder = null)
    {
        // The reference is cleared first, so if the viking is already off the ladder only the
        // reference is dropped.
        this.ladder = null;
        ReleaseLadder(ladder);
    }

    [Serializable]
    public class LadderControlState : ScriptState
    {
        public bool enabled = true;
    }
}
