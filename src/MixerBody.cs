/*
 * Tells the child MixerVar2 whenever this body collides with an object tagged Ground.
 */
using UnityEngine;

public class MixerBody : MonoBehaviour
{
    private MixerVar2 mixer;

    void Start()
    {
        mixer = GetComponentInChildren<MixerVar2>();
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Ground"))
        {
            mixer.OnCollidedWithGround();
        }
    }
}
