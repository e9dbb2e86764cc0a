/*
 * Moves a level's scenery to simulate a ship taking off, cruising and later tilting. StartFlying
 * runs the fly-up and then endless horizontal flight, raising OnStartHorizontalFlying between
 * them; RunFlyingPhaseImmideately jumps to the same end position in one step. A
 * ShipAttackedFromBottom fact starts a separate fly-down tilt. Tilt is applied by rotating the
 * camera, background and enemy ship together. Only the fly-down flag is saved, so loading stops
 * the running routines and restores either the final fly-down angle or a level view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFlyController : DieWithGloryScript
{
    public MovingBackgrondController background;
    public List<GameObject> groundLevelParts;
    CameraFollow mainCamera;

    [Header("Fly up parameters")]
    public AnimationCurve accelerationCurve;
    public AnimationCurve flyUpRotationCurve;
    public Vector2 groundVel;
    public Vector2 backgroundVel;

    const float FLY_UP_TIME = 20f;
    const float FLY_UP_ACCELERATION_TIME = 4f;
    const float ROTATION_SPEED = 2f;
    const float FLY_UP_ANGLE = -8f;
    const float FLY_DOWN_ANGLE = 6.75f;

    public event System.Action OnStartHorizontalFlying;

    [System.Serializable]
    class State : ScriptState
    {
        public bool isFlyingDown;
    }

    State state = new State();

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        // Halts any running fly-up, cruise or fly-down loop, so the restored angle is not
        // overwritten on the next frame.
        StopAllCoroutines();
        SetLevelRotation(state.isFlyingDown ? FLY_DOWN_ANGLE : 0);
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public override void Awake()
    {
        base.Awake();
        mainCamera = FindObjectOfType<CameraFollow>();
    }

    [Header("Flying parameters")]
    public Vector2 backgroundHorVel;

    [Header("Fly up parameters")]
    public AnimationCurve flyDownRotationCurve;
   

    [SerializeField] private GameObject enemyShip;

    const float FLY_DOWN_TIME = 10f;

    void OnEnable()
    {
        Singleton<LevelManager>.Instance.OnFactDone += RespondToFact;
    }

    void OnDisable()
    {
        if (Singleton<LevelManager>.Instance != null)
        {
            Singleton<LevelManager>.Instance.OnFactDone -= RespondToFact;
        }
    }

    void RespondToFact(Fact fact)
    {
        switch (fact)
        {
            case Fact.ShipAttackedFromBottom:
                StartCoroutine(FlyDownRoutine());
                break;
        }
    }

    public void StartFlying()
    {
        StartCoroutine(FullFlyRoutine());
    }

    [ContextMenu("RunFlyingPhaseImmideately")]
    public void RunFlyingPhaseImmideately()
    {
        DisableGroundColliders();

        // Applies the full 20-second displacement at once, as if the fly-up had run at an
        // acceleration-curve value of 1 the whole time.
        background.Move(backgroundVel * FLY_UP_TIME);

        for (int i = 0; i < groundLevelParts.Count; i++)
        {
            if (groundLevelParts[i] != null)
            {
                groundLevelParts[i].transform.position += (Vector3)groundVel * FLY_UP_TIME;
            }
        }
        StartCoroutine(FlyingRoutine());
    }

    IEnumerator FlyUpRoutine()
    {
        DisableGroundColliders();

        float timer = 0;
        while (timer <= FLY_UP_TIME)
        {
            // The curve is read at timer / 4, so it covers 0 to 1 during the first four seconds
            // and gets inputs above 1 after that; at timer 2 it is read at 0.5. Multiplying by
            // deltaTime turns the value into a per-frame distance factor.
            float acceleration = accelerationCurve.Evaluate(timer / FLY_UP_ACCELERATION_TIME) * Time.deltaTime;

            background.Move(backgroundVel * acceleration);

            for (int i = 0; i < groundLevelParts.Count; i++)
            {
                if (groundLevelParts[i] != null)
                {
                    groundLevelParts[i].transform.position += (Vector3)groundVel * acceleration;
                }
            }
            // The rotation curve spans the whole 20 seconds, and a curve value of 1 gives the full
            // -8 degree tilt.
            float rot = flyUpRotationCurve.Evaluate(timer / FLY_UP_TIME) * FLY_UP_ANGLE;
            SetLevelRotation(rot);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FlyDownRoutine()
    {
        float timer = 0;
        // The flag is set as the dip starts, so a save taken mid-dip restores the final 6.75
        // degree angle directly.
        state.isFlyingDown = true;

        while (timer <= FLY_DOWN_TIME)
        {
            float rot = flyDownRotationCurve.Evaluate(timer / FLY_DOWN_TIME) * FLY_DOWN_ANGLE;
            SetLevelRotation(rot);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }


    void SetLevelRotation(float angle)
    {
        Vector3 eulerAngles = new Vector3(0, 0, angle);
        mainCamera.transform.localEulerAngles = eulerAngles;
        background.transform.localEulerAngles = eulerAngles;
        enemyShip.transform.localEulerAngles = eulerAngles;
    }

    IEnumerator FlyingRoutine()
    {
        while (true)
        {
            background.Move(backgroundHorVel * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FullFlyRoutine()
    {

        yield return StartCoroutine(FlyUpRoutine());
        if (OnStartHorizontalFlying != null) OnStartHorizontalFlying();
        yield return StartCoroutine(FlyingRoutine());
    }

    void DisableGroundColliders()
    {
        for (int i = 0; i < groundLevelParts.Count; i++)
        {
            if (groundLevelParts[i] != null)
            {
                Collider2D[] colliders = groundLevelParts[i].GetComponentsInChildren<Collider2D>();
                for (int colInd = 0; colInd < colliders.Length; colInd++)
                {
                    colliders[colInd].enabled = false;
                }
            }
        }
    }
}
