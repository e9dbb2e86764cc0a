/*
 * Hides the start arrow's sprite when the viking enters this 2D trigger. ArrowToStart's shown flag
 * is left as it is, so once the arrow has been shown, Show cannot bring it back.
 */
using UnityEngine;

public class ArrowToStartOffTrigger : MonoBehaviour
{
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == SceneManager.viking)
        {
            FindObjectOfType<ArrowToStart>().GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
