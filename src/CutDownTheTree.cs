/*
 * Tree that the viking can fell. With the axe, the activity triggers the cut animation and sets
 * SigurdCuttedTree. Without the axe, he hits the tree by hand, which drops Ragnar if a
 * RagnarPlaceOnTree exists, or otherwise makes Ragnar think an axe hint. A listener on Ragnar's
 * thoughts counts each FIND_AXE thought, and PingRagnar switches to the arrow hint once that count
 * reaches numberOfAxeHintsToShow.
 */
using System;
using System.Collections.Generic;
using RSG;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CutDownTheTree : ActivatableObject
{
	public GameObject fallenTree;
	public Animator animator;
	const string CUT = "Cut";
	const string HIT = "Hit";
	AudioSource audioSource;
	public List<AudioClip> axeHackClips;
	public AudioClip handHitSound;
	public float handStrikeVolume = 1;
	public float axeHackVolume = 0.5f;
	public AudioClip treeFallingSound;
	public float treeFallVolume = 0.5f;

	private ThinkingRagnar thinkingRagnar;
	private int currentAxeHintsCount;
	public int numberOfAxeHintsToShow;

	protected override ActivationResult ActivateInternal()
	{
		// Once the tree is cut, further activations fail.
		if (!LevelManager.ContainsFact(Fact.SigurdCuttedTree))
		{
			if (SceneManager.inventory.Contains(ItemName.AXE))
			{
				StartCoroutine(ShowActivity(CutTree, () => { animator.SetTrigger(CUT); }, ItemName.AXE));
			}
			else
			{
				StartCoroutine(ShowActivity(PingRagnar, null, ItemName.HIT, null,
				() =>
				{
					// The hit animation and sound play only if activation is still in progress
					// when this callback runs.
					if (activating)
					{
						animator.SetTrigger(HIT);
						TreeHittedWithHand();
					}
				}
				));
			}
			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}

	public override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
	}

	public override void Start()
	{
		base.Start();
		thinkingRagnar = SceneManager.ragnar.GetComponent<ThinkingRagnar>();
		Action<string> axeThought = null;
		// The lambda is declared first and assigned after, so its body can refer to itself and
		// unsubscribe.
		axeThought = (string result) =>
		{
			if (result.Equals(Extensions.GetStringValue(Thoughts.FIND_AXE)))
			{
				currentAxeHintsCount++;
				// With numberOfAxeHintsToShow set to 2, two FIND_AXE thoughts bring the count to
				// 2, and PingRagnar then gives the arrow hint; the listener removes itself only
				// after a third.
				if (currentAxeHintsCount > numberOfAxeHintsToShow)
				{
					thinkingRagnar.onStartThinking -= axeThought;
				}
			}
		};
		thinkingRagnar.onStartThinking += axeThought;
	}

	void PingRagnar()
    {
		var placeOnTree = FindObjectOfType<RagnarPlaceOnTree>();
		if (placeOnTree != null)
		{
			placeOnTree.Drop();
		}else
        {
			if (currentAxeHintsCount < numberOfAxeHintsToShow)
			{
				thinkingRagnar.Think(Thoughts.FIND_AXE);
			}
            else
            {
				thinkingRagnar.Think(Thoughts.FIND_AXE_ARROW);

			}
			
		}
	}

	void CutTree()
	{
		SetTreeCutted(true);
		var placeOnTree = FindObjectOfType<RagnarPlaceOnTree>();
		if (placeOnTree != null)
		{
			placeOnTree.Drop();
		}
	}

	private void SetTreeCutted(bool cutted)
	{
		LevelManager.SetFact(Fact.SigurdCuttedTree, cutted);
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		// Loading sets the hint count back to zero, so after a reload the plain axe hints come
		// first again.
		currentAxeHintsCount = 0;
		SetTreeCutted(LevelManager.ContainsFact(Fact.SigurdCuttedTree));
	}

	public void StartFalling()
	{
		audioSource.PlayOneShot(treeFallingSound, treeFallVolume);
	}

	public void TreeHittedWithHand()
	{
		audioSource.PlayOneShot(handHitSound, handStrikeVolume);
	}

	public void TreeHittedWithAxe()
	{
		PlayRandomFromList(axeHackClips, axeHackVolume);
	}

	void PlayRandomFromList(List<AudioClip> list, float volume = 1)
	{
		// Range with int bounds excludes the maximum, so the index is 0 to Count-1; an empty list
		// throws here.
		audioSource.PlayOneShot(list[UnityEngine.Random.Range(0, list.Count)], volume);
	}
}
