/*
 * Takes a rope for an NPC: TakeRope moves to the chain, takes its Rope and realigns, and Release
 * also unparents.
 */
using UnityEngine;

public class SimpeRopeControlNPC : SimpleRopeControlBase
{
    public void TakeRope(RopeChain ropeChain)
    {
        transform.position = ropeChain.transform.position;
        rope = ropeChain.Rope;
        Realign();
    }

    public override void Release()
    {
        base.Release();
        transform.SetParent(null);
    }
}
