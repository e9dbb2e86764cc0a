/*
 * Base for trigger components holding one Effect to run when they fire.
 */
using UnityEngine;

public abstract class Trigger : MonoBehaviour
{
    public Effect effect;        
}
