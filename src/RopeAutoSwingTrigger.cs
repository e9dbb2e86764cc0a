/*
 * When the viking enters, copies swing into the linked rope's autoSwing, turning auto swinging on
 * or off.
 */
using UnityEngine;

public class RopeAutoSwingTrigger : MonoBehaviour {

    public Rope rope;

    public bool swing;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == SceneManager.viking)
        {
            rope.autoSwing = swing;
        }
    }
}
