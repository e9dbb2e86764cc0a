/*
 * Waypoint that lets walkers proceed only after arrival and once the fact's presence matches on.
 */
using UnityEngine;

public class WayPointWithFactCheck : WayPoint {
	[Header("Fly condition")]
	public Fact fact;
	public bool on;


	public override bool IsReadyToProceed ()
	{
		return IsComeActionsInvoked && (LevelManager.ContainsFact (fact) == on);
	}
}
