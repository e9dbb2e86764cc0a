/*
 * When the PortalGate on the same object teleports, sets the sepia effect's enabled flag to on.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TurnSepiaOnTeleported : MonoBehaviour
{
    public SepiaTone sepia;
    public bool on = true;

    void Awake()
    {
        GetComponent<PortalGate>().onTeleported += TurnSepia;
    }

    void TurnSepia()
    {
        sepia.enabled = on;
    }
}
