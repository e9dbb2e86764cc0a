// ReSharper disable once CheckNamespace

using UnityEngine;

/// <summary>
/// Common base for all character abilities.
/// </summary>
public class Ability : DieWithGloryScript
{
}
