/*
 * Decides what happens when the air ship is hit. If the force field generator is on, it shows a 5
 * s shield scene and then switches the field off; otherwise the ship explodes after 1 s. A
 * shielded hit therefore uses up the shield, and the next TryToDestroy destroys the ship.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ShipAttackTarget : MonoBehaviour
{
    public AirShip airShip;
    [SerializeField]
    private UnityEvent OnProtected;
    [SerializeField]
    private UnityEvent OnShieldReflected;
    [SerializeField]
    private UnityEvent OnDamage;

    [SerializeField]
    private ForceFieldGenerator ffgenerator;
    [SerializeField]
    private Transform shieldExplosionPosition;
    [SerializeField]
    private Transform shipDamagePosition;
    [SerializeField]
    private CameraOffer cameraOffer;

   
    public void TryToDestroy()
    {
        if (ffgenerator.IsActivated)
        {
            StartCoroutine(ShowShieldExplosionsRoutine());
        }
        else
        {
            DestroyShip();
        }
    }

    [ContextMenu("DestroyShip")]
    public void DestroyShip()
    {
        StartCoroutine(DestroyShipRoutine());
    }

    private IEnumerator DestroyShipRoutine()
    {
        yield return new WaitForSeconds(1f);
        airShip.Explode();
    }

    private IEnumerator ShowShieldExplosionsRoutine()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(shieldExplosionPosition, 1.1f);
        cameraOffer.valueSetter.Active = true;

        OnShieldReflected.Invoke();

        yield return new WaitForSeconds(5f);
        ffgenerator.IsActivated = false;
        SceneManager.vikingControl.UnlockControls(this);
        cameraOffer.valueSetter.Active = false;

        OnProtected.Invoke();
    }

    /// <summary>
    /// It runs at once rather than as a coroutine, and it turns the camera offer on without turning
    /// it off here.
    /// </summary>
    public void ShowShipDamageRoutine()
    {
        cameraOffer.valueSetter.Value = new CameraOrder(shipDamagePosition, 1f);
        cameraOffer.valueSetter.Active = true;
        OnDamage.Invoke();
    }
}
