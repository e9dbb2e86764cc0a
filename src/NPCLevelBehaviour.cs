/*
 * Base for per-level NPC behaviours; saving reports ready only once a subclass sets initialized.
 */
using UnityEngine;

public abstract class NPCLevelBehaviour : DieWithGloryScript
{
    protected bool initialized = false;

    public abstract void InitializeBehaviour();

    public override bool ReadyToSave()
    {
        return initialized;
    }
}
