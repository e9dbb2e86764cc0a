/*
 * Runs this trigger's effect each time the linked Activatable raises afterActivate.
 */
using UnityEngine;

public class AfterActivate : Trigger
{
    public Activatable activatable;

	void Awake ()
	{
	    activatable.afterActivate += (r) =>
	        { 
	            effect.Run().Done();
	        };
	}
}
