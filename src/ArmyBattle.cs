/*
 * Spins the object every frame around axis at rotateSpeed degrees per second, so the turn rate
 * does not depend on frame rate.
 */
using UnityEngine;

public class ArmyBattle : MonoBehaviour
{
    public float rotateSpeed = 50;
    public Vector3 axis = Vector3.forward;

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(axis * Time.deltaTime * rotateSpeed);
    }
}
