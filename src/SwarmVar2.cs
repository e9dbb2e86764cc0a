/*
 * Bee swarm that, once released, frightens the green knight and then either follows a path to its
 * end or flies back to the hive. Start builds the path from the knight's position first, then each
 * child of the BeesPath object. Release starts a timed routine that switches movement on, and
 * FixedUpdate then moves the swarm each physics step according to the saved flags. Reaching the
 * hive resets everything to idle.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwarmVar2 : DieWithGloryScript
{
    Animator animator;
    GreenKnightVar2 greenKnight;
    new Rigidbody2D rigidbody2D;
    Hive hive;
    public float speed = 7;
    const float EPSILON = 0.2f;
    const float ATTACK_DISTANCE = 20;

    const float FRIGHTEN_TIME = 2f;
    const float RELEASE_TIME = 0.5f;

    const string ANIMATOR_RELEASE_BOOL = "Release";

    [Serializable]
    public class State : ScriptState
    {
        public bool moving = false;
        public bool released = false;
        public bool flyToHive = false;
        public List<SerializableVector2> wayPoints = new List<SerializableVector2>();
    }
    public State state = new State();

    /// <summary>
    /// A loaded released flag replays Release, delays included, instead of resuming partway through
    /// the routine.
    /// </summary>
    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        if (state.released)
            Release();
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public override void Awake()
    {
        base.Awake();

        hive = FindObjectOfType<Hive>();

        if (hive == null)
            Debug.LogError("Hive is NULL!");
    }

    // Use this for initialization
    public override void Start()
    {
        animator = GetComponent<Animator>();
        greenKnight = FindObjectOfType<GreenKnightVar2>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        state.wayPoints.Add(greenKnight.transform.position.xy());
        var beesPath = GameObject.Find("BeesPath");
        state.wayPoints.AddRange(beesPath.transform.Children().
                                 Select(t => (SerializableVector2) t.position.xy()));

        base.Start();
    }

    private void FixedUpdate()
    {
        if (state.moving)
        {
            if (state.flyToHive)
            {
                var distance = (Vector2)(hive.transform.position - transform.position);
                rigidbody2D.velocity = distance.normalized * speed;
                if(distance.magnitude < EPSILON) 
                    SetIdle();
            }
            else
            {
                // On the frame a point is reached, the velocity stays as it was and the next step
                // steers toward the new head. When the head is the last point, the swarm object is
                // deactivated instead.
                if (((Vector2)state.wayPoints[0] - transform.position.xy()).magnitude < EPSILON)
                {
                    if (state.wayPoints[0] == state.wayPoints.Last())
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                    else
                        state.wayPoints.RemoveAt(0);
                }
                else
                {
                    rigidbody2D.velocity = 
                        (((Vector2) state.wayPoints[0] - transform.position.xy())).normalized * speed;
                }
            }
        }
    }

	public void Release()
	{
        animator.SetBool(ANIMATOR_RELEASE_BOOL, true);
        state.released = true;

        StartCoroutine(ReleaseRoutine());

        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Clears released too, so a later Release can run the whole sequence again.
    /// </summary>
    void SetIdle()
    {
        animator.SetBool(ANIMATOR_RELEASE_BOOL, false);
        state.released = false;
        state.moving = false;
        state.flyToHive = false;
        rigidbody2D.velocity = Vector2.zero;
    }

    /// <summary>
    /// Order: the fact is set at once, the knight is frightened after 2 s, and movement starts
    /// after 2.5 s. For example, a knight 15 units away is within 20, so a checkpoint is recorded
    /// and the path is followed; at 25 units the swarm flies to the hive.
    /// </summary>
    IEnumerator ReleaseRoutine()
    {
        LevelManager.SetFact(Fact.KnightNotOnStart, true);

        yield return new WaitForSeconds(FRIGHTEN_TIME);

        FindObjectOfType<BeesFrightenGreenKnightArea>().Frighten();

        yield return new WaitForSeconds(RELEASE_TIME);
        
        state.moving = true;

        var distanceToGreenKnight = 
            (greenKnight.transform.position - this.transform.position).magnitude;

        if (distanceToGreenKnight < ATTACK_DISTANCE)
            LevelManager.Instance.OnCheckPoint("Correctly released bees", forced: false);            
        else 
            state.flyToHive = true;
    }

    public void MovingForward()
    {
    }
}
