/*
 * Component whose per-frame Update performs no work.
 */
using UnityEngine;

public class CheatLevel6 : MonoBehaviour
{
	void Update()
	{
	}
}
