/*
 * Lightning strike effect. Hit moves it to a position, fires the strike animation and plays its
 * audio. The animation then calls GroundHitAnimationEvent, which flashes the main camera for 0.1 s
 * with a 1 s fade and raises OnGroundHit.
 */
using UnityEngine;

[RequireComponent(typeof (Animator))]
public class Lightning : MonoBehaviour
{
    private Animator animator;

    private const string STRIKE_ANIMATOR_TRIGGER = "Strike";
    private const float FLASH_DURATION = 0.1f;
    private const float FADE_DURATION = 1f;

    public event System.Action OnGroundHit;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Hit(Vector3 position)
    {
        transform.position = position;
        animator.SetTrigger(STRIKE_ANIMATOR_TRIGGER);
        GetComponent<AudioSource>().Play();
    }

    void GroundHitAnimationEvent()
    {
        var flashEffect = Camera.main.GetComponent<FlashEffect>();
        flashEffect.CustomFlash(FLASH_DURATION, FADE_DURATION);
        if(OnGroundHit != null)
        {
            OnGroundHit();
        }
    }
}
