/*
 * Subscribes to every SemicolliderTrigger among its children. When one switches, it sets the
 * character's Z through CharacterLayerChanger: charZWhenOn when the trigger closed, charZWhenOff
 * when it opened.
 */
using UnityEngine;
using System.Linq;

public class LayerChanger : MonoBehaviour {
	public float charZWhenOn;
	public float charZWhenOff;

	// Use this for initialization
	void Start () {
		this.GetComponentsInChildren<SemicolliderTrigger>().ToList().ForEach(trigger => {
			trigger.onSwitch += (on, character) => {
				Debug.Log("Layer Changer: " + this.gameObject);
				character.GetComponent<CharacterLayerChanger>().ChangeZ(on ? charZWhenOn : charZWhenOff);
			};
		});
	}
}
