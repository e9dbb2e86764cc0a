/*
 * Reparents this object under the GameCamera object on Awake, keeping its local offsets.
 */
using UnityEngine;

public class AttachToGameCamera : MonoBehaviour
{
	public AttachToGameCamera()
    {
	}

    public void Awake()
    {
        transform.SetParent(GameObject.Find("GameCamera").transform,false);
    }
}
