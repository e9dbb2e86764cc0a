/*
 * Component exposing one public name string, with no behaviour of its own.
 */
using UnityEngine;

public class EnemyName : MonoBehaviour
{
    public string name;
}
