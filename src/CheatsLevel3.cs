/*
 * A MonoBehaviour carrying an Update method for level 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheatsLevel3 : MonoBehaviour
{
	void Update()
	{
	}
}
