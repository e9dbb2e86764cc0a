/*
 * Component whose Update is empty, so it adds nothing to DieWithGloryScript.
 */
using UnityEngine;
using UnityEngine.Playables;

public class EndingTester : DieWithGloryScript
{
    void Update()
    {

    }
}
