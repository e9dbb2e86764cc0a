/*
 * Scrolls the main texture offset by SpeedX and SpeedY per second, wrapped into 0 to 1. With
 * Uniqueparam it changes this renderer's own material instance. Otherwise Start gives the renderer
 * a new shared copy, which every MeshRenderer that used the same material then scrolls with.
 */
using UnityEngine;

public class TileMove : MonoBehaviour {
	
	public float SpeedX;
	public float SpeedY;
	public bool Uniqueparam;



	void Start () {
		if (!Uniqueparam) SharedMaterialChanger.ChangeSharedMaterial(GetComponent<Renderer>());
	}

	void Update() {
		if (Uniqueparam) {
			float scrollx = Time.deltaTime * SpeedX;
			float scrolly = Time.deltaTime * SpeedY;
			var oldOffset = GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
			// Mathf.Repeat wraps the offset, so 0.9 plus 0.3 gives 0.2.
			var offset = new Vector2(Mathf.Repeat(oldOffset.x + scrollx, 1), Mathf.Repeat(oldOffset.y + scrolly, 1));
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		} else {
			float scrollx = Time.deltaTime * SpeedX;
			float scrolly = Time.deltaTime * SpeedY;
			var oldOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
			var offset = new Vector2(Mathf.Repeat(oldOffset.x + scrollx, 1), Mathf.Repeat(oldOffset.y + scrolly, 1));
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
		}
	}
}
