/*
 * Base for components that adjust themselves to story state when Tune is called.
 */
using UnityEngine;

public abstract class Variative : MonoBehaviour
{
	public abstract void Tune ();
}
