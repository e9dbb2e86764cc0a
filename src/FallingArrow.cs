/*
 * Pooled arrow that falls under 2D physics toward a given ground object and plays a hit sound once
 * the ground is within a downward ray. On trigger contact with the ground it sticks and becomes
 * pickable, and touching the viking kills him. The generator's arrowsOnField count drops when the
 * arrow is picked up or returned to the pool at a checkpoint load.
 */
using System.Collections;
using UnityEngine;

public class FallingArrow : ItemInitScript
{
    [SerializeField]
    public AudioSource audioSource;
    [SerializeField]
    private AudioClip[] hitSounds;
    [SerializeField]
    private GameObject fakeShadow;

    private GameObject ground;

    private const float RAY_LENGTH = 8f;
    private const string FLY_LAYER = "Default";
    private const string ON_GROUND_LAYER = "ActivatableObjects";

    public ArrowsGenerator generator;

    private bool stucked = false;

    protected override void LoadFromState( ScriptState scriptState )
    {
    }

    private void OnEnable()
    {
        Singleton<LevelManager>.Instance.OnCheckPointStartLoad += LoadArrow;
    }

    private void OnDisable()
    {
        Singleton<LevelManager>.Instance.OnCheckPointStartLoad -= LoadArrow;
    }

	private void LoadArrow()
    {
        // Checkpoint loads clear the field: only active arrows return to the pool and lower the
        // count.
        if ( this.gameObject.activeSelf )
        {
            PoolManager.ReturnGameObject( this.gameObject );
            generator.state.arrowsOnField--;
            Debug.LogFormat( "Returned to pool" );
        }
    }

    public void Init( ArrowsGenerator generator, Transform parent, Vector3 startPosition, Vector2 initialVelocity, GameObject groundObject )
    {
        this.generator = generator;
        
        // Undoes everything Stuck sets (physics, layer, shadow, flag), so a pooled arrow flies
        // like a fresh one.
        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        stucked = false;

        gameObject.layer = LayerMask.NameToLayer( FLY_LAYER );

        transform.position = startPosition;
        transform.SetParent( parent, false );

        gameObject.GetComponent<Rigidbody2D>().velocity = initialVelocity;

        ground = groundObject;

        fakeShadow.SetActive( false );

        StartCoroutine( FlyRoutine() );
    }

	private IEnumerator FlyRoutine()
    {
        while (true)
        {
            // The check runs after each physics step, with the ray reaching 8 units below the
            // arrow.
            yield return new WaitForFixedUpdate();

            Debug.DrawRay(this.transform.position, -Vector2.up * RAY_LENGTH, Color.yellow);
            RaycastHit2D[] hits = Physics2D.RaycastAll( this.transform.position, -Vector2.up, RAY_LENGTH );

            if (hits != null && hits.Length > 0)
            {
                for ( int i = 0; i < hits.Length; i++ )
                {
                    if ( hits[i].collider != null && hits[i].collider.gameObject == ground )
                    {
                        audioSource.PlayOneShot(hitSounds[Random.Range(0, hitSounds.Length)]);
                        // Ending the routine means the sound plays at most once per flight.
                        yield break;
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D( Collider2D other )
    {
        if ( other.gameObject == ground )
        {
            Stuck();
        }

		if( other.gameObject == SceneManager.viking )
		{
			LevelManager.SetFact( Fact.ArrowHit );
			SceneManager.vikingDeath.Die( StoryEventName.KilledByArrow );
		}
    }

    protected override ActivationResult ActivateInternal()
    {
        ActivationResult activationResult = base.ActivateInternal();
        generator.state.arrowsOnField--;
        return activationResult;
    }

    public override ActivationResult Predict()
    {
        if ( stucked )
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    private void Stuck()
    {
        // A kinematic body means the arrow is already stuck, so later ground contacts are ignored.
        if ( gameObject.GetComponent<Rigidbody2D>().isKinematic == true ) { return; }

        // Ends FlyRoutine if it is still waiting for the ground.
        StopAllCoroutines();

        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

        stucked = true;

        // The activatable layer, together with Predict now succeeding, lets the stuck arrow be
        // picked up.
        gameObject.layer = LayerMask.NameToLayer( ON_GROUND_LAYER );

        fakeShadow.SetActive( true );
    }
}
