/*
 * Fades this mesh's material alpha each frame within MinOpacity and MaxOpacity. It fades in when
 * the viking is farther than AppearDistance and out when nearer than DisappearDistance, and the
 * forced flags override distance, with forcedOpaque checked first.
 */
using UnityEngine;

public class SwitchingOpacityChanger : MonoBehaviour
{
	public float AppearDistance = 1.2f;
	public float DisappearDistance = 1.0f;
	public float Duration = 0.5f;
	public float MinOpacity;
	public float MaxOpacity = 1;
	private Material material;
	public float distance;
	private float opacity;

	public float opacityDerivative;
	private Color materialColor;

	public bool forcedOpaque;
	public bool forcedTransparent;

	// Use this for initialization
	void Start ()
	{
		material = (GetComponent(typeof(MeshRenderer)) as MeshRenderer).material;
	}

	void Appear()
	{
		// A fade across the full range 0 to 1 takes Duration seconds, because each frame adds
		// deltaTime/Duration, which is 0.032 for a 0.016 s frame at Duration 0.5.
		opacityDerivative = Time.deltaTime/Duration;
	}

	void Disappear()
	{
		opacityDerivative = -Time.deltaTime/Duration;
	}

	// Update is called once per frame
	void Update ()
	{
		// z is zeroed, so only distance in the 2D plane counts.
		distance = (SceneManager.viking.transform.position - transform.position).change(z: 0).magnitude;
		if (forcedOpaque)
			Appear();
		else if (forcedTransparent)
			Disappear();
		else if (distance > AppearDistance) {
			Appear();
		}
		else if (distance < DisappearDistance) {
			Disappear();
		}
		// Between the two distances neither branch runs, so the last direction continues.
		opacity = Mathf.Clamp(material.color.a + opacityDerivative, MinOpacity, MaxOpacity);
		if(opacity != material.color.a) material.ChangeAlpha(opacity);
	}

	protected void OnDestroy() {
		material.ChangeAlpha(0f);
	}
}
