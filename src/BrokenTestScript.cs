using System;

/// <summary>
/// This script is a fake of a script that acts as if it is broken to test is stating properly broken
/// </summary>
public class BrokenTestScript : DieWithGloryScript
{
    protected override void LoadFromState(ScriptState scriptState)
    {
        // The base load runs first, so the state is assigned before the throw; LoadSelf catches
        // and logs it.
        base.LoadFromState(scriptState);
        throw new Exception("Test exception");
    }
}
