/*
 * A condition comparing the object's predicted activation result with the expected result.
 */
using UnityEngine;

public class CheckPrediction : Condition {

	public ActivatableObject activatableObject;
	public ActivationResult result;

	public override bool Satisfied () {
		return activatableObject.Predict () == result;
	}
}
