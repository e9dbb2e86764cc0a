/*
 * Each frame, turns the object toward an orientation Angles degrees further around axis, covering
 * a rotateSpeed * deltaTime fraction of that turn.
 */
using UnityEngine;
using System.Collections;

public class Arrows : MonoBehaviour
{
    bool rotating = false;
    public float rotateSpeed = 0.5f;
    public float Angles = 180;

    public Vector3 axis = Vector3.forward;

    void Start()
    {

    }
    void Update()
    {
        // A new coroutine starts every frame. Its rotation step runs at once, and the five-second
        // wait only delays the end of that coroutine, not the next frame's step.
        StartCoroutine(RotateArrows());
    }

    IEnumerator RotateArrows()
    {
        Vector3 targetAngles = transform.eulerAngles + Angles * axis;
        // With Angles 180, rotateSpeed 0.5 and a deltaTime of 0.02, the fraction is 0.01, so the
        // object turns 1.8 degrees this frame.
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, targetAngles, rotateSpeed * Time.deltaTime);
        yield return new WaitForSeconds(5);
    }

    void FixedUpdate()
    {

    }
}
