/*
 * Each late update copies the source image's alpha onto this object's Image, leaving its RGB
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyAlpha : MonoBehaviour {

	public Image source;
	private Image destination;

	void Start () {
		destination = GetComponent <Image>();
	}

	void LateUpdate () {
		var color = destination.color;
		color.a = source.color.a;
		destination.color = color;
	}
}
