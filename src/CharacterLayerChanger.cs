/*
 * Lets callers move the object along z and change its sprite's sorting order.
 */
using UnityEngine;

public class CharacterLayerChanger : MonoBehaviour {

	public void ChangeZ(float z) {
        transform.position = transform.position.change(z: z);
	}

    public void ChangeSpriteLayer(int newLayer)
    {
        GetComponent<SpriteRenderer>().sortingOrder = newLayer;
    }
}
