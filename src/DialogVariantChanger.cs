/*
 * Holds the variation that Dialog reads from whichever instance FindObjectOfType finds.
 */
using UnityEngine;

public class DialogVariantChanger : MonoBehaviour {
	public DialogVariationType dialogVariation;
}
