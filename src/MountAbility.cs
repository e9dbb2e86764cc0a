/*
 * Attaches the rider to a mount's riderPlace, makes its body kinematic and sets the Riding
 * animation flag; Off undoes each step. The z position recorded in On is restored in Off, and both
 * raise their events after the change. Off expects a current mount.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

public class MountAbility : Ability {
    public Mount mount;
    private float initialPosZ;

    private const string RIDE_ANIMATOR_BOOL = "Riding";

    public event System.Action mountOn;
    public event System.Action mountOff;

    public void On(Mount mount)
    {
        this.mount = mount;
        initialPosZ = transform.position.z;
        transform.SetParent(mount.riderPlace);
		transform.localPosition = Vector3.zero;
        GetComponent<Animator>().SetBool(RIDE_ANIMATOR_BOOL, true);
        GetComponent<Rigidbody2D>().isKinematic = true;
        mount.rider = this;
        mountOn?.Invoke();
    }

    public void Off()
    {
        mount.rider = null;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Animator>().SetBool(RIDE_ANIMATOR_BOOL, false);
        transform.SetParent(null);
        transform.position = new Vector3(transform.position.x, transform.position.y, initialPosZ);
        mount = null;
        mountOff?.Invoke();
    }
}
