/*
 * Adapts a floating platform to carry the red knight, either to the end checkpoint or back to
 * flightBackCheckpoint, and records a fact when either flight finishes. It moves from Parked to
 * ReadyToFly only if the knight is fixed on it and either the viking's platform carries something
 * or the target is the back checkpoint. Fixing the knight stops his movement and colliders, sets
 * OnMovingPlatform and disables platformCollider; unfixing undoes each of these. GetReadyToFlight
 * and GetReadyToFlightBack set the knight and the target before a flight.
 */
using UnityEngine;

public class KnightFloatingPlatform : FloatingPlatform
{
    public VikingFloatingPlatform vikingFloatingPlatform;
    public KnightPlatformCheckpoint platformCheckpoint;
    public Collider2D platformCollider;

    GameObject knight;
    public GameObject flightBackCheckpoint;

    protected override void LoadFromState(ScriptState scriptState)
    {
        // Clearing FloatedObject first means an object is fixed after loading only if the base
        // restores one; fixing it again brings the knight's colliders and animator back in line.
        FloatedObject = null;
        base.LoadFromState(scriptState);

        if (FloatedObject != null)
        {
            FixFloatedObject(FloatedObject);
        }
    }

    public override void Start()
    {
        knight = GameObject.Find("RedKnight");

        Physics2D.IgnoreCollision(
            GetComponent<BoxCollider2D>(),
            GameObject.Find("StartFloatLimiter").GetComponent<EdgeCollider2D>()
        );

        GameObject[] lavarocks = GameObject.FindGameObjectsWithTag("LavaRock");
        foreach (GameObject rock in lavarocks)
        {
            Physics2D.IgnoreCollision(
                GetComponent<BoxCollider2D>(),
                rock.GetComponent<BoxCollider2D>()
            );
        }

        // Positions are compared exactly, so the fact recorded depends on which checkpoint was the
        // target; any other target records nothing.
        afterFlightFinished = () => {
            if(targetPosition == endFloatCheckpoint.transform.position)
            {
                LevelManager.SetFact(Fact.RedKnightFinishedFlightToDragon, true);
            }
            else if(targetPosition == flightBackCheckpoint.transform.position)
            {
                LevelManager.SetFact (Fact.RedKnightFinishedFlightBack, true);
            }
        };

        // afterFlightFinished and the collision ignores are set up before base.Start runs.
        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        if (vikingFloatingPlatform.FloatedObject || targetPosition == flightBackCheckpoint.transform.position)
        {
            if (platformState == PlatformState.Parked && FloatedObject != null)
            {
                platformState = PlatformState.ReadyToFly;
            }
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // If the knight leaves the trigger while nothing is fixed on the platform, it returns to
        // Parked.
        if (coll.gameObject.Equals(knight) && FloatedObject == null)
        {
            platformState = PlatformState.Parked;
        }
    }

    protected override void StartFlight()
    {
        base.StartFlight();

        // Set after base.StartFlight, so 9.5 replaces whatever speed the base chose.
        speed = 9.5F;
    }

    protected override void FixFloatedObject(GameObject flObj)
    {
        base.FixFloatedObject(flObj);

        if (flObj == knight)
        {
            RedKnight rk = knight.GetComponent<RedKnight>();
            rk.SetMovable(false);
            rk.SetCollidersActive(false);

            knight.GetComponent<Animator>().SetBool("OnMovingPlatform", true);
        }

        platformCollider.enabled = false;
    }

    protected override void UnfixFloatedObject(GameObject flObj)
    {
        base.UnfixFloatedObject(flObj);

        if (flObj == knight)
        {
            RedKnight rk = knight.GetComponent<RedKnight>();
            rk.SetMovable(true);
            rk.SetCollidersActive(true);

            knight.GetComponent<Animator>().SetBool("OnMovingPlatform", false);
        }

        platformCollider.enabled = true;
    }

    public void GetReadyToFlight()
    {
        FloatedObject = knight;
        targetPosition = endFloatCheckpoint.transform.position;
    }
		
	public void GetReadyToFlightBack()
	{
		FloatedObject = knight;
		targetPosition = flightBackCheckpoint.transform.position;
		// Also records a checkpoint named "redKnightSavedFromIcicles" with the level manager.
		Singleton<LevelManager>.Instance.OnCheckPoint ("redKnightSavedFromIcicles", false);
	}

    private void AfterFlightToDragon()
    {
        LevelManager.SetFact(Fact.RedKnightFinishedFlightToDragon, true);
    }
}
