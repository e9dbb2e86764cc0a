/*
 * Sets the Animator's Released flag once the lever fact exists, and records the BowlderReleased
 * fact when the animator enters its BowlderReleased state behaviour.
 */
using UnityEngine;

public class BoulderMechanism : DieWithGloryScript {

	public override void Start()
	{
		base.Start();
		GetComponent<Animator>().GetBehaviour<BowlderReleased>().onStateEnter += ReleaseBowlder;
	}

	void WaitForDialog()
	{
		GetComponent<FreezeAnimatorOnDialog>().enabled = true;
	}

    void ReleaseBowlder()
    {
		LevelManager.SetFact(Fact.BowlderReleased);
    }

    void Update()
	{
		if (LevelManager.ContainsFact(Fact.BowlderLeverSwitched))
		{
			GetComponent<Animator>().SetBool("Released", true);
		}
	}

}
