/*
 * Empty abstract base that places NPCs under ActivatableObject without adding behavior.
 */
using UnityEngine;

public abstract class ActivatableNPC : ActivatableObject
{
}
