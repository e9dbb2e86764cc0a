/*
 * Scrolls the renderer's shared material texture diagonally while scrolling is set, wrapping
 * offsets into [0,1). It restores the offset read at Start when disabled. Because the material is
 * shared, every renderer using it scrolls too.
 */
using UnityEngine;

public class Ripple : MonoBehaviour {

    public float scrollSpeed;
    private Vector2 savedOffset;
    public bool scrolling;

	// Use this for initialization
	void Start () {
        // Saved so that OnDisable can undo the scrolling on the shared material.
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
    }
	
	// Update is called once per frame
	void Update () {
        if (scrolling)
        {
            float y = Time.deltaTime * scrollSpeed;
            float x = Time.deltaTime * scrollSpeed;

            Vector2 offset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
            // Repeat wraps the offset, so 0.95 + 0.1 becomes 0.05.
            Vector2 newOffset = new Vector2(Mathf.Repeat(offset.x + x, 1), Mathf.Repeat(offset.y + y, 1));
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", newOffset);
        }
	}

    void OnDisable()
    {
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
