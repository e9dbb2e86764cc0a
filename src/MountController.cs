/*
 * Mount controller that each frame copies the rider's current move command, or clears its own when
 * no rider sits on the mount.
 */
using UnityEngine;

public class MountController : CharacterController {
    private Mount mount;

	public override void Awake()
	{
		base.Awake();
		mount = GetComponent<Mount>();
	}

    void Update()
    {
        if (mount.rider != null)
        {
            moveCommand = mount.rider.GetComponent<Character>().Controller.moveCommand;
        }
        else
        {
            moveCommand = null;
        }
    }
}
