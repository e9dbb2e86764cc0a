/*
 * Shows this horn's renderer only while the character's facing matches the horn's side, and
 * re-checks on every flip.
 */
using UnityEngine;

public class VikingHorn : MonoBehaviour {
	private Renderer renderer;
	public Facing facing;
	public bool right;
	
	void Awake () {
		renderer = GetComponent<Renderer>();
	}
	
	void Start () {
		UpdateHornState();
		facing.onFlip += () => { UpdateHornState(); };
	}
	
	void UpdateHornState () {
		renderer.enabled = facing.FacingRight() == right;
	}
}
