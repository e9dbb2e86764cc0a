/*
 * Runs a beam effect. Shot activates the object and runs a coroutine that shows a thin aiming line
 * for 1 second. It then widens the line for 1.2 seconds, scrolling its texture and raycasting 50
 * units along transform.right each frame, and finally hides it. Each frame's hits can kill the
 * viking with HeadHit or kill a hit chicken. If any frame hit, OnTargetKilled fires after the beam
 * ends. IsShooting covers both the aim and shot phases.
 */
using System.Collections;
using UnityEngine;

public class WarlockShot : MonoBehaviour
{
	public LineRenderer lineRenderer;
    public LayerMask mask;

	const float LENGTH = 50f;
    const float AIM_DURATION = 1f;
    const float SHOT_DURATION = 1.2f;
	const float AIM_WIDTH = 0.05f;
	const float SHOT_WIDTH = 0.5f;

    public event System.Action OnTargetKilled = delegate { };
    public bool IsShooting { get; private set; }

    void Awake()
    {
        // Hidden until Shot is called.
        gameObject.SetActive(false);
    }

    public void Shot()
    {
        // The object must be active before StartCoroutine, because coroutines cannot start on an
        // inactive object.
        gameObject.SetActive(true);
        StartCoroutine(ShotRoutine());
    }

    IEnumerator ShotRoutine()
    {
        IsShooting = true;
        bool isShotSuccess = false;

        lineRenderer.SetWidth(AIM_WIDTH, AIM_WIDTH);

        float timer = AIM_DURATION;

        // Counts down real frame time, so the aim phase lasts about one second whatever the frame
        // rate.
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        lineRenderer.SetWidth(SHOT_WIDTH, SHOT_WIDTH);
        
        timer = SHOT_DURATION;

        Material mat = lineRenderer.material;

        float texOffset = 0;

        while (timer > 0)
        {
            // Scrolls the texture left by one unit per second.
            texOffset -= Time.deltaTime;
            mat.mainTextureOffset = new Vector2(texOffset, 0);
            RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, transform.right, LENGTH, mask);
            bool shotRes = false;
            CheckRayHits(hits, out shotRes);
            // Once any frame has hit, the flag stays true for the rest of the beam.
            isShotSuccess = shotRes ? shotRes : isShotSuccess;
            timer -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);
        // IsShooting is cleared before OnTargetKilled fires, so listeners see the beam as
        // finished.
        IsShooting = false;

        if (isShotSuccess)
        {
            OnTargetKilled();
        }
    }

    void CheckRayHits(RaycastHit2D[] hits, out bool success)
    {
        // Stays false when hits is null or nothing relevant was hit.
        success = false;
        if (hits != null)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider != null)
                {
                    // The chicken is looked up on the rigidbody the collider is attached to, while
                    // the viking is matched by the collider's own object.
                    var mount = hits[i].rigidbody.GetComponent<ChickenController>();
                    if (hits[i].collider.gameObject == SceneManager.viking)
                    {
                        success = true;
                        SceneManager.vikingDeath.Die(StoryEventName.HeadHit);
                    }
                    else if (mount != null)
                    {
                        success = true;
                        mount.Kill();
                    }
                }
            }
        }
    }
}
