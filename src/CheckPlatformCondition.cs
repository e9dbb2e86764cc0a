using UnityEngine;

/// <summary>
/// Checks if the application runs on the given platform
/// </summary>
public class CheckPlatformCondition : Condition {
    public RuntimePlatform platformToCheck;

	public override bool Satisfied () {
		// Compares against the running platform, so the editor reports an editor value, not the
		// build target.
		return (Application.platform == platformToCheck);
	}
}
