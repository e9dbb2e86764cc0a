/*
 * When the viking enters this trigger and no opponent has been found yet, it stops its coroutines,
 * locks his controls and, after FindOpponent resolves, has the level-one red knight run its choice
 * dialog at the fight position.
 */
using SimpleJSON;
using UnityEngine;

public class BeforeBattle : MonoBehaviour
{
	public StayPoint fightPosition;

	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == SceneManager.viking && !LevelManager.ContainsFact(Fact.OpponentFounded))
		{
			StopAllCoroutines();
			SceneManager.vikingControl.LockControlsBy(this);
			SceneManager.vikingControl.FindOpponent().Then(() =>
			{
				RedKnightBehaviourLevel1 redKnight = FindObjectOfType<RedKnightBehaviourLevel1>();
				if (redKnight != null)
				{
					redKnight.RunChoiceDialog(fightPosition);
				}
			});
		}
	}
}
