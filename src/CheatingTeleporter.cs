/*
 * On Awake, gathers the child transforms that are active in the hierarchy as destination points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CheatingTeleporter : MonoBehaviour
{
	private List<Transform> destinationPoints;
	private Transform last;

	private void Awake()
	{
		destinationPoints = transform.Children().Where(t => t.gameObject.activeInHierarchy).ToList();
	}

	void Update()
	{
	}
}
