/*
 * Shows two rows of progress sprites that follow the boiler's vegan and meat counts, and hides the
 * bar for good once either row is full. It subscribes to the boiler's events in OnEnable, and each
 * update lights the leading elements before checking whether to hide.
 */
using UnityEngine;

public class BoilerProgressBar : MonoBehaviour, IVisibleByHandler
{

	[SerializeField] private Boiler boiler;
	public BoilerProgressElement[] veganProgressElemets;
	public BoilerProgressElement[] meatProgressElemets;

	public void TryToShow ()
	{
		if (NeedToHide())
        {
            return;
        }

		gameObject.SetActive (true);
	}

	public void TryToHide ()
	{
		gameObject.SetActive (false);
	}

	private void UpdateVeganBar (int progress)
	{
		UpdateProgressElements (veganProgressElemets, progress);
	}

	private void UpdateMeatBar (int progress)
	{
		UpdateProgressElements (meatProgressElemets, progress);
	}

	private void UpdateProgressElements (BoilerProgressElement[] progressElements, int progress)
	{
		for (int i = 0; i < progressElements.Length; i++) {
			// Example: progress 2 on three elements lights indices 0 and 1 and darkens index 2.
			if (i < progress) {
				progressElements [i].Enable ();
			} else {
				progressElements [i].Disable ();
			}
		}
        if (NeedToHide())
        {
            TryToHide();
        } 
	}

    private bool NeedToHide()
    {
        return IsFilled(veganProgressElemets) || IsFilled(meatProgressElemets);
    }

    private bool IsFilled(BoilerProgressElement[] progressElements)
    {
        // Only the last element is checked, because elements fill from index 0 upward.
        return progressElements[progressElements.Length - 1].IsEnabled();
    }

	private void OnEnable ()
	{
		boiler.OnVeganFoodProgressChanged += UpdateVeganBar;
 		boiler.OnMeatFoodProgressChanged += UpdateMeatBar;
	}

    public void ResetVisibilityState()
    {
        gameObject.SetActive(false);
    }
}
