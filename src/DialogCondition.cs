/*
 * A component that holds only a dialog key string.
 */
using UnityEngine;

public class DialogCondition : MonoBehaviour
{
	public string key;
}
