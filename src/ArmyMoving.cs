/*
 * While scrolling is on, slides the main texture sideways and bobs the object up and down around
 * its starting position. The texture offset captured in Start is put back on disable.
 */
using UnityEngine;

public class ArmyMoving : MonoBehaviour
{
	private void Start()
	{
		this.savedOffset = base.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
		this.originalPosition = base.transform.position;
	}

	private void Update()
	{
		if (this.scrolling)
		{
			float scrollDelta = Time.deltaTime * this.scrollSpeed;
			Vector2 textureOffset = base.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
			// Mathf.Repeat wraps x into [0,1): 0.95 plus a 0.1 step gives 0.05. The y offset stays
			// pinned to the saved value.
			Vector2 offset = new Vector2(Mathf.Repeat(textureOffset.x + scrollDelta, 1f), this.savedOffset.y);
			base.GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
			// Sin keeps the height within plus or minus armyAmplitude of the start, cycling at
			// armySpeed radians per second.
			base.transform.position = new Vector3(this.originalPosition.x, this.originalPosition.y + Mathf.Sin(Time.time * this.armySpeed) * this.armyAmplitude, this.originalPosition.z);
		}
	}

	private void OnDisable()
	{
		// The shared material is edited, so every renderer using it scrolls too. Restoring here
		// undoes that drift.
		base.GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", this.savedOffset);
	}

	public float scrollSpeed;

	private Vector2 savedOffset;

	private Vector3 originalPosition;

	public bool scrolling;

	public float armyAmplitude;

	public float armySpeed;
}
