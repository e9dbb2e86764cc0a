using System;
using System.Collections;
using UnityEngine;

// The dead hero's ghost, taken from the pool at the body. It rises on its own and goes back to
// the pool after riseTime, unless a flight cutscene takes it over with FlyTo or StopFly first.
public class VikingGhost : MonoBehaviour
{
    public float speed = 5f;
    public float riseTime = 4f;
    public float disappearTime = 1f;

    private float defaultSpeed;
    private bool rising;
    private bool flying;
    private float riseEnd;
    private Vector3 target;
    private float stopDistance;
    private Action onArrived;
    private SpriteRenderer[] sprites;

    void Awake()
    {
        defaultSpeed = speed;
        sprites = GetComponentsInChildren<SpriteRenderer>();
    }

    void OnEnable()
    {
        // A pooled ghost comes back visible and idle.
        StopAllCoroutines();
        SetAlpha(1f);
        StopFly();
    }

    public void FlyUp()
    {
        StopFly();
        rising = true;
        riseEnd = Time.time + riseTime;
    }

    // onArrived is called once the ghost is within stopDistance of the point.
    public void FlyTo(Vector3 target, Action onArrived = null, float stopDistance = 0f)
    {
        rising = false;
        flying = true;
        this.target = target;
        this.onArrived = onArrived;
        this.stopDistance = stopDistance;
    }

    public void StopFly()
    {
        rising = false;
        flying = false;
        onArrived = null;
    }

    public void ResetSpeed()
    {
        speed = defaultSpeed;
    }

    public void Dissappear()
    {
        StartCoroutine(FadeOut());
    }

    void Update()
    {
        if (rising)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
            if (Time.time >= riseEnd)
            {
                rising = false;
                PoolManager.ReturnGameObject(gameObject);
            }
        }
        else if (flying)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target) <= stopDistance)
            {
                // Cleared first, so the callback may send the ghost on with another FlyTo.
                var arrived = onArrived;
                StopFly();
                if (arrived != null)
                {
                    arrived();
                }
            }
        }
    }

    IEnumerator FadeOut()
    {
        for (float t = 0f; t < disappearTime; t += Time.deltaTime)
        {
            SetAlpha(1f - t / disappearTime);
            yield return null;
        }
        SetAlpha(0f);
    }

    void SetAlpha(float alpha)
    {
        if (sprites == null)
        {
            return;
        }
        foreach (var sprite in sprites)
        {
            var c = sprite.color;
            sprite.color = new Color(c.r, c.g, c.b, alpha);
        }
    }
}
