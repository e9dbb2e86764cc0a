/*
 * On Awake, places itself one unit lower on z than the viking.
 */
using UnityEngine;

public class Microphone : MonoBehaviour {

    const float zDistance = 1;

    void Awake()
    {
        transform.position = transform.position.change(z: SceneManager.viking.transform.position.z - zDistance);
    }
}
