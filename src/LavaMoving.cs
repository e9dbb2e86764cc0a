/*
 * While scrolling is on, slides the shared material's main texture horizontally and bobs the
 * object up and down around its start position.
 */
using UnityEngine;

public class LavaMoving : MonoBehaviour 
{

	public float scrollSpeed;
	private Vector3 originalPosition;
    private Vector2 savedOffset;
	public bool scrolling = false;
	public float waveAmplitude;
	public float waveSpeed;

	// Use this for initialization
	void Start () 
	{
		SharedMaterialChanger.ChangeSharedMaterial (this.GetComponent<Renderer>());
		// The saved vertical offset is reapplied each frame, so only x scrolls.
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
		originalPosition = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!scrolling)
			return;
		float offset = Time.deltaTime * scrollSpeed;

        Vector2 currentOffset  = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");

        // Repeat wraps x into the range 0 to 1: 0.98 plus 0.05 gives 0.03.
        Vector2 scroll = new Vector2(Mathf.Repeat(currentOffset.x + offset, 1), savedOffset.y);
        // A change to a shared material shows on every renderer that uses it.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", scroll);

        transform.position = new Vector3(originalPosition.x, originalPosition.y + Mathf.Sin(Time.time * waveSpeed) * waveAmplitude, originalPosition.z);
	}
}
