/*
 * Holds a loading sprite as data and has no behaviour of its own.
 */
using UnityEngine;

public class LoadingImageChanger : MonoBehaviour {
	public Sprite loadingImage;
}
