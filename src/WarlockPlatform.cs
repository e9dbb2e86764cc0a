/*
 * Bobs the platform up and down with a sine wave. While followTarget is set, it is also pulled
 * toward a point near the camera's right edge at the target's height, with Acceleration scaling
 * the pull per axis.
 */
using UnityEngine;

public class WarlockPlatform : DieWithGloryScript
{
    public float waveAmplitude;
    public float waveSpeed;
    public Camera mainCamera;
    public GameObject followTarget;

    public Vector2 Acceleration { get; set; }

    private Vector3 offset;
    private float maxOffsetX;
    private const float BORDER_X = 2f;

    public override void Start()
    {
        // Aspect times orthographicSize is half the view width. For example, aspect 1.78 and size
        // 5 give 8.9, so with the camera at x 0 the goal x is 6.9 after BORDER_X.
        maxOffsetX = mainCamera.aspect * mainCamera.orthographicSize;
    }

    private void LateUpdate()
    {
        Vector3 targetPos = Vector3.zero;
        // The wave term is a per-second step, so the height oscillates by
        // sin(time*waveSpeed)*waveAmplitude per second.
        Vector3 wavePos = new Vector3(0, Mathf.Sin(Time.time * waveSpeed) * waveAmplitude, 0);

        Vector3 moveVector = Vector3.zero;

        if (followTarget != null)
        {
            targetPos = new Vector3(mainCamera.transform.position.x + maxOffsetX - BORDER_X, 
                                    followTarget.transform.position.y, 
                                    transform.position.z);
            Vector3 posDirection = transform.position.DifferenceXY(targetPos);
            // The offset is scaled component-wise by Acceleration and subtracted from this frame's
            // step, so a zero Acceleration leaves only the wave.
            moveVector = Vector3.Scale(posDirection, Acceleration);
        }
        transform.position += (wavePos - moveVector) * Time.deltaTime;
    }
}
