/*
 * Component with an empty Update, so attaching it has no effect on the level.
 */
using UnityEngine;
using UnityEngine.iOS;

public class CheatLevel2 : MonoBehaviour {
	
    void Update()
    {
        
    }
}
