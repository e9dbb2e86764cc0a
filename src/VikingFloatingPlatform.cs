/*
 * Adapts a floating platform for the viking to ride. While flying, the fly-up input pushes it up
 * by floatForce, and its vertical velocity drives both its own animator and the rider's vSpeed. A
 * lava rock entering its trigger always falls; unless easyMode is set, it also lowers health,
 * slows the platform for a while and sets LavaRockHit. Health decides which model from
 * healthStates is visible, refreshed on start, on load and on each hit. Fixing and unfixing the
 * viking toggles his isFlying state, raises the start and finish events, and changes the music and
 * camera offset.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VikingFloatingPlatform : FloatingPlatform
{
    CameraFollow gameCamera;
    BoxCollider2D platformCollider;
    public event System.Action onPlatformStartFlying;
    public event System.Action onPlatformFinishFlying;
    public event System.Action onFlyingUp;
    public List<PlatformHealthState> healthStates;
    /// <summary>
    /// Holds the last model matched by health; Crash hides it, so a match must have happened before
    /// Crash.
    /// </summary>
    PlatformHealthState currentPlatformHealthState;

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        UpdateVisualStateOfPlatform();
    }

    public override ScriptState SaveToState()
    {
        return base.SaveToState();
    }

    public override void Start()
    {
        platformCollider = GetComponent<BoxCollider2D>();
        gameCamera = GameObject.Find("GameCamera").GetComponent<CameraFollow>();

        Physics2D.IgnoreCollision(
            GetComponent<BoxCollider2D>(),
            GameObject.Find("KnightFloatingPlatformRails").GetComponent<BoxCollider2D>()
        );

        base.Start();
        UpdateVisualStateOfPlatform();
    }

    void FixedUpdate()
    {
        if (platformState == PlatformState.Flying)
        {
            animator.SetFloat(VELOCITY_ANIMATOR_FLOAT, GetComponent<Rigidbody2D>().velocity.y);
            // While Flying, FloatedObject must have an Animator.
            FloatedObject.GetComponent<Animator>().SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);
            CheckInputs();
        }
    }
    
    protected override void AutoFlyToEnd()
    {
        base.AutoFlyToEnd();
        animator.SetFloat(VELOCITY_ANIMATOR_FLOAT, 0);
    }

    protected override void Update()
    {
        base.Update();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        LavaRock lavaRock = coll.gameObject.GetComponent<LavaRock>();

        if (lavaRock != null)
        {
            if (!LavaRock.easyMode)
            {
                StartCoroutine(SlowDownFromRock(lavaRock));

                platformHealth -= lavaRock.rockDamage;
                UpdateVisualStateOfPlatform();
                LevelManager.SetFact(Fact.LavaRockHit, true);
            }

            lavaRock.FallDown();
        }
    }

    void UpdateVisualStateOfPlatform()
    {
        // Health must equal an entry exactly. Example: with entries for 3, 2 and 1 and health 2,
        // only the model for 2 is shown. With no match, every model keeps its visibility and the
        // current state is unchanged.
        var platformModel = healthStates.FirstOrDefault(x => x.health == platformHealth);
        if (platformModel != null)
        {
            var otherModels = healthStates.Where(x => x != platformModel).ToList();
            otherModels.ForEach(state => state.visualModel.SetActive(false));
            platformModel.visualModel.SetActive(true);

            currentPlatformHealthState = platformModel;
        }

        Debug.Log(platformModel);
    }

    private bool IsPlayerInCorrectPosition(Vector3 playerPosition)
    {
        // The check is strictly inside the collider's width around its center. Example: x at 5
        // with width 4 is true only for 3 < x < 7.
        return platformCollider.transform.position.x - platformCollider.size.x / 2 < playerPosition.x &&
            platformCollider.transform.position.x + platformCollider.size.x / 2 > playerPosition.x;
    }

    public void OffsetCamera(float delta = 0.3f)
    {
        // The offset points left (-delta) when heading to the start checkpoint and right
        // otherwise; unfixing calls this with 0 to clear it.
        gameCamera.viewportOffset = new Vector2(targetPosition == startFloatCheckpoint.transform.position ? -delta : delta, 0);
    }

    protected override void FixFloatedObject(GameObject flObj)
    {
        // The start event fires before the base fixes the viking.
        if (onPlatformStartFlying != null)
            onPlatformStartFlying();

        base.FixFloatedObject(flObj);

        SceneManager.vikingControl.character.state.isFlying = true;
        platformState = PlatformState.ReadyToFly;
    }

    protected override void UnfixFloatedObject(GameObject flObj)
    {
        base.UnfixFloatedObject(flObj);

        SceneManager.vikingControl.character.state.isFlying = false;

        Singleton<AudioManager>.Instance.ResetMusic (true);
        OffsetCamera(0);

        if (onPlatformFinishFlying != null)
            onPlatformFinishFlying();
    }

    protected override void StartFlight()
    {
        base.StartFlight();

        SceneManager.viking.GetComponent<VikingSound>().PlayStartFlyingSound();
        Singleton<AudioManager>.Instance.ChangeMusic ("Sounds/Level2/Level2Lava", 0.8f);
        speed = 10.0F;
    }

	private void FlyingUp()
	{
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, floatForce));
        if (onFlyingUp != null)
            onFlyingUp();
	}
		
	protected void CheckInputs()
	{
		if (CustomInput.GetBoolAxis(InputAxises.PlatformFlyUp))
		{
			FlyingUp();
		}
	}

    IEnumerator SlowDownFromRock(LavaRock rock)
    {
        float slowRate = 0;

        // Example: speed 10 and rock slowRate 4 give a cut of 4, so speed drops to 6 and goes back
        // to 10 after slowDuration. With slowRate 12 the cut is capped at the speed, so speed
        // drops to 0. Each hit restores only its own cut.
        slowRate = speed - rock.slowRate > 0 ? rock.slowRate : speed;
        speed -= slowRate;
        yield return new WaitForSeconds(rock.slowDuration);

        speed += slowRate;
    }

    public override void Crash()
    {
        currentPlatformHealthState.visualModel.SetActive(false);
        base.Crash();
    }
}
