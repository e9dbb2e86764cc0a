/*
 * Component with an empty Update, so attaching it has no effect on the level.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class CheatLevel1 : MonoBehaviour {

    void Update()
    {
        
    }
}
