/*
 * Abstract base for conditions that callers poll through Satisfied.
 */
using UnityEngine;

public abstract class Condition : MonoBehaviour {
	
	public abstract bool Satisfied ();
		
}
