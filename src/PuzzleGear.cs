/*
 * Spins a gear about its z axis, with a looping sound, while it is rotating, and lets one gear
 * toggle its neighbors.
 */
using UnityEngine;
using System.Collections;

public class PuzzleGear : MonoBehaviour
{
    const float ROTATION_SPEED = 120f;

    public bool IsRotating { get; private set; }
    public AudioSource audioSource;

    public PuzzleGear[] neighborsGears;

    public void StartRotation()
    {
        audioSource.Play();
        IsRotating = true;
        // Stopping the old routine first keeps a second start from doubling the speed.
        StopAllCoroutines();
        StartCoroutine(RotationRoutine());
    }

    public void StopRotation()
    {
        audioSource.Stop();
        IsRotating = false;
        StopAllCoroutines();
    }

    public void SwitchRotation(bool affectNeighbors = false)
    {
        if (IsRotating)
            StopRotation();
        else
            StartRotation();

        if (affectNeighbors)
        {
            for (int i = 0; i < neighborsGears.Length; i++)
            {
                // Neighbors are switched without passing the flag on to their own neighbors, so a
                // toggle reaches one ring only and cannot loop back.
                neighborsGears[i].SwitchRotation();
            }
        }
    }

    IEnumerator RotationRoutine()
    {
        while (true)
        {
            // At 120 degrees per second, a 0.02 s frame adds 2.4 degrees.
            transform.localEulerAngles += new Vector3(0, 0, Time.deltaTime * ROTATION_SPEED);
            yield return new WaitForEndOfFrame();
        }
    }
}
