/*
 * Throws the child fireball from startPoint toward endPoint in a repeating arc. Start captures
 * both positions and begins SimulateProjectile. Each cycle drops the fireball to lava, waits
 * respawnTime, then moves it frame by frame along a ballistic path. A platform hit stops the
 * coroutine and parks the fireball, and LoadFromState either restarts the arc or parks the
 * fireball according to isActivated.
 */
using System.Collections;
using UnityEngine;

public class FireballsSpawner : DieWithGloryScript
{
	public float respawnTime;
	public float gravity = 9.8f;
	public float firingAngle = 45f;
	public Fireball fireball;
	public Transform startPoint;
	public Transform endPoint;
	public bool isActivated = true;

    private Vector3 startPosition;
	private Vector3 endPosition;

    public override void Awake()
    {
        base.Awake();
        fireball = GetComponentInChildren<Fireball>();
        // Stopping the coroutine keeps the hidden fireball from going on along its arc.
        fireball.onCollide += () =>
        {
            StopAllCoroutines();
            DisableFireball();
        };
    }

    public override void Start()
	{
        base.Start();

		// Without both points nothing is captured and no flight starts. Start also forces
		// isActivated to true.
		if (startPoint && endPoint)
		{
            startPosition = startPoint.position;
            endPosition = endPoint.position;
            isActivated = true;
            StartCoroutine(SimulateProjectile());
        }
	}

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        // Coroutines are stopped first so a restore never leaves two arcs running.
        StopAllCoroutines();
        if (isActivated)
        {
            EnableFireball();
            StartCoroutine(SimulateProjectile());
        }
        else
        {
            DisableFireball();
        }
    }
   
    private void EnableFireball()
    {
        fireball.transform.position = startPosition;
        fireball.GetComponent<Collider2D>().enabled = true;
        fireball.GetComponent<MeshRenderer>().enabled = true;
    }

    public void DisableFireball()
    {
        Debug.Log(gameObject.name + "disabled fireball");
        fireball.transform.position = startPosition;
        fireball.GetComponent<Collider2D>().enabled = false;
        fireball.GetComponent<MeshRenderer>().enabled = false; ;
    }

	IEnumerator SimulateProjectile()
	{
        // Clearing isActivated, as FireballsHelper does, ends the loop only after the current wait
        // and flight, and then the fireball is parked.
        while (isActivated)
        {
            fireball.FallToLava();
            yield return new WaitForSeconds(respawnTime);

            fireball.transform.position = startPosition + new Vector3(0f, 0f, 0f);

            // Calculate distance to target
            float target_Distance = Vector3.Distance(endPosition, startPosition);

            // Calculate the velocity needed to throw the object to the target at specified angle.
            float projectileVelocity = Mathf.Sqrt(target_Distance * gravity / Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad));

            // Extract the X  Y componenent of the velocity
            float Vx = projectileVelocity * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
            // firingAngle must stay strictly between 0 and 90 degrees to keep the sine divisor
            // positive. With distance 10, gravity 9.8 and angle 45, the velocity is sqrt(98),
            // about 9.9; Vx and Vy are each about 7.0, and the flight lasts about 1.43 seconds.
            float Vy = projectileVelocity * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

            // Calculate flight time.
            float flightDuration = target_Distance / Vx;

            //depending on the direction the fireball will be thrown - the x component sign is considered
            Vx = (endPosition.x < startPosition.x) ? -Vx : Vx;

            float elapse_time = 0;
          
            fireball.StartFlight();

            // Each frame moves the fireball by velocity times deltaTime, with the vertical part
            // reduced by gravity times the elapsed time.
            while (elapse_time < flightDuration)
            {
                Vector3 nextPosition = new Vector3(
                    Vx * Time.deltaTime,
                    (Vy - (gravity * elapse_time)) * Time.deltaTime,
                    0
                );

                fireball.transform.position += nextPosition;
                // Points the fireball's up axis along its direction of travel.
                fireball.transform.up = nextPosition.normalized ;

                elapse_time += Time.deltaTime;

                yield return null;
            }
        }

        DisableFireball();
    }
}
