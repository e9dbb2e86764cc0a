/*
 * A ThinkingCharacter that also requires Ragnar and Facing components and adds no behaviour.
 */
using UnityEngine;

[RequireComponent (typeof(Facing))]
[RequireComponent (typeof(Ragnar))]
public class ThinkingRagnar : ThinkingCharacter
{
}
