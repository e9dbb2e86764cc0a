/*
 * Abstract base for waypoint walkers: holds the start point and speed, and routes every target
 * change through the OnNewTargetPointSet hook before storing it. StartWalk begins at the given
 * point or the start point; stopping is left to subclasses.
 */
using UnityEngine;

public abstract class WayPointWalkerBase : DieWithGloryScript {
    public WayPoint startWayPont;
    public float speed;
    
    private WayPoint m_targetWayPoint;

    public WayPoint TargetWayPoint
    {
        get
        {
            return m_targetWayPoint;
        }
        set
        {
            OnNewTargetPointSet(value);
            m_targetWayPoint = value;
        }
    }

    public virtual void OnNewTargetPointSet(WayPoint point)
    {

    }

    public virtual void StartWalk(WayPoint wayPoint = null)
    {
        TargetWayPoint = wayPoint ?? startWayPont;        
    }

    public virtual void StopWalk()
    {

    }    

    public void FlipForward()
    {
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1f, 1f, 1f));
    }
}
