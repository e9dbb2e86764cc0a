/*
 * Base for level-ending steps: Run takes an optional after callback, and Done reports completion.
 */
using UnityEngine;

public abstract class LevelEnder : MonoBehaviour
{
	public abstract bool Done { get; protected set; }
	public abstract void Run(System.Action after = null);
}
