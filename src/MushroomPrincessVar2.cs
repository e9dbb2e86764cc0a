/*
 * Drives a princess character's animator flags, and in the Var2 variant swaps a low battery for a
 * charged one through a dialog. MushroomPrincessVar2 sets Frightened on both its own animator and
 * its parent's, while FinishRun clears only its own. MushroomPrincessVar2Folder forwards FinishRun
 * to the princess it finds at Start.
 */
using UnityEngine;

public class MushroomPrincess : MonoBehaviour
{
	private Animator animator;

	private void Start()
	{
		animator = GetComponent<Animator>();
	}
	
	public void Frighten()
	{
		animator.SetBool("Frightened", true);
	}
}

public class MushroomPrincessVar2 : ActivatableNPC
{
	private Animator localAnimator;
	private Animator globalAnimator;

	public override void Awake()
	{
		base.Awake();
		localAnimator = GetComponent<Animator>();
		// Requires the princess to have a parent that carries an Animator.
		globalAnimator = transform.parent.GetComponent<Animator>();

		localAnimator.SetBool("Mourning", true);
	}

	public void Frighten()
	{
		localAnimator.SetBool("Frightened", true);
		globalAnimator.SetBool("Frightened", true);
	}

	public void FinishRun()
	{
		localAnimator.SetBool("Frightened", false);
	}

	protected override ActivationResult ActivateInternal()
	{
		// Without a low battery the activation fails with no dialog; with one, the swap happens
		// only when the dialog callback runs.
		if(SceneManager.inventory.Contains(ItemName.LOW_BATTERY))
		{
			SceneManager.Dialogs.script.many("princess", delegate(string result)
			{
				SceneManager.inventory.Spend(ItemName.LOW_BATTERY);
				SceneManager.inventory.Pick(ItemName.BATTERY);
			});
			return ActivationResult.Successful;
		}
		else
		{
			return ActivationResult.Failed;
		}
	}
}

public class MushroomPrincessVar2Folder : MonoBehaviour
{
	private MushroomPrincessVar2 princess;
	
	private void Start()
	{
		princess = FindObjectOfType<MushroomPrincessVar2>();
	}

	public void FinishRun()
	{
		princess.FinishRun();
	}
}
