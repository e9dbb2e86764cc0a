/*
 * Highlights any item carrying an ItemInitScript that enters this trigger, logging every entry.
 */
using UnityEngine;

public class FlashlightCircleScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
		Debug.Log("Flashed: "+other.gameObject);
		if (other.GetComponent<ItemInitScript>() != null)
		{
			Flashlight.HighLightItem(other.gameObject);
		}
    }
}
