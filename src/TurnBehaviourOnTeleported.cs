/*
 * When the PortalGate on the same object teleports, sets the chosen behaviour's enabled flag to
 * on.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TurnBehaviourOnTeleported : MonoBehaviour
{
    public Behaviour behaviour;
    public bool on = true;

    void Awake()
    {
        GetComponent<PortalGate>().onTeleported += Switch;
    }

    void Switch()
    {
        behaviour.enabled = on;
    }
}
