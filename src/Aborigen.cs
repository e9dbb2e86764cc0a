/*
 * NPC base that shows or hides its whole game object and records the visibility in a serializable
 * state that subclasses extend.
 */
using System;
using UnityEngine;

public class Aborigen : ActivatableNPC
{

    [Serializable]
    protected class AborigenState : ScriptState
    {
        public bool isVisible = true;
    }

    public GameObject body;

    protected AborigenState aborigenState = new AborigenState();

    public virtual void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        aborigenState.isVisible = visible;
    }

}
