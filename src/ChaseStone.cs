/*
 * Empty marker component: ChickenController kills the chicken on entering a trigger whose object
 * carries it.
 */
using UnityEngine;

public class ChaseStone : MonoBehaviour
{
    
}
