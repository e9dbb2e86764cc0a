/*
 * When the viking enters this 2D trigger, its AIController walks it automatically to target.
 */
using UnityEngine;

public class VikingAutoControlTrigger : MonoBehaviour
{
    public GameObject target;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject == SceneManager.viking)
        {
            SceneManager.viking.GetComponent<AIController>().AutoMoveTo(target, onCompleted: null);
        }
    }
}
