/*
 * Sets ragnar active or inactive, according to show, when the PortalGate on the same object raises
 * onTeleported.
 */
using UnityEngine;

public class ShowRagnarOnTeleported : MonoBehaviour
{
    public GameObject ragnar;
    public bool show = true;

    private void Start()
    {
        GetComponent<PortalGate>().onTeleported += ShowRagnar;
    }

    private void ShowRagnar()
    {
        ragnar.SetActive(show);
    }
}
