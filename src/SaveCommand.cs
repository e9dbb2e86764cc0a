/*
 * A command that saves a checkpoint named after this object's hierarchy path, one frame after it
 * is invoked, and then continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveCommand : CommandAction {

    protected override void DoInternal(System.Action then)
    {
        StartCoroutine(SaveAfterOneFrame(then));
    }

    IEnumerator SaveAfterOneFrame(System.Action then)
    {
        // Defers the save to the next frame.
        yield return null;
        Singleton<LevelManager>.Instance.OnCheckPoint(transform.Path(), false);
        then();
    }
}
