/*
 * Tar blob: any collision makes it kinematic and plays its Collide animation and smash sound. If
 * it hits the player, it kills him with BoilingTar. When an ending has already been opened, it
 * also queues Ragnar's rope tutorial for his next stand-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tar : MonoBehaviour
{
    private Animator anim;
    private bool colliding;
    private VikingDeath death;
    private VikingAss vikingAss;
    private AudioSource audioSource;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
		string name = LayerMask.LayerToName(col.gameObject.layer);

		if (name == "Character" && col.gameObject.tag == "Player")
		{
			// The tutorial is queued only when some ending has already been opened, and the
			// handler removes itself after one use.
			if (Singleton<LevelManager>.Instance.levelSession.LastOpenedEnding != StoryEventName.None)
			{
				SceneManager.vikingControl.onStandUp += RepeatTarTutorial;
			}
			SceneManager.vikingDeath.Die(StoryEventName.BoilingTar);
		}

		// This runs for every collision, not only the player, so the tar also stops where it
		// lands.
		GetComponent<Rigidbody2D>().isKinematic = true;
        anim.SetTrigger("Collide");
		GetComponent<TarSound>().Smash();
    }

    void RepeatTarTutorial()
    {
		SceneManager.ragnar.GetComponent<ThinkingRagnar>().Think("Characters/Ragnar/Animations/thoughts/Level1/NearWall/NearWallThought");
		SceneManager.vikingControl.onStandUp -= RepeatTarTutorial;
    }

	IEnumerator RemoveTar()
	{
		PoolManager.ReturnGameObject(gameObject);
		yield return null;
	}
}
