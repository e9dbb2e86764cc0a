/*
 * Plays a ship explosion as a coroutine that the caller runs. The camera's far clip plane is cut
 * to 40 while the effect object shows, and both are restored after 3.5 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ShipExplosionEffect : MonoBehaviour
{
    public AudioSource audioSource;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Camera camera;

    private const string EXPLODE_ANIMATOR_STATE = "Explode";
    private const float CAMERA_CLIP_PLANE = 40f;

    public IEnumerator ExplodeEffectRotine()
    {
        float noramalCameraClipPlane = camera.farClipPlane;
        camera.farClipPlane = CAMERA_CLIP_PLANE;
        gameObject.SetActive(true);
        audioSource.Play();
        animator.Play(EXPLODE_ANIMATOR_STATE);

        yield return new WaitForSeconds(3.5f);
        camera.farClipPlane = noramalCameraClipPlane;
        gameObject.SetActive(false);
    }
}
