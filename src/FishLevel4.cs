/*
 * Offers the fish only after BirdAndFishItemSystem enables this component, and only while its
 * object is active.
 */
using UnityEngine;

public class FishLevel4 : ItemInitScript
{
    public override ActivationResult Predict()
    {
		if (enabled && gameObject.activeSelf) {
			return ActivationResult.Successful;
		}

		return ActivationResult.Default;
    }
}
