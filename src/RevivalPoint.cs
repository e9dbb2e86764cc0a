/*
 * Base for revival points. Revive freezes the viking and OnReviveDone unfreezes him, and
 * subclasses extend both around those calls.
 */
using UnityEngine;

public abstract class RevivalPoint : MonoBehaviour {
    public bool facingRight;

    virtual public void Revive() {
        SceneManager.vikingControl.vikingRevival.FreezeCharacter();
    }
    virtual public void OnReviveDone() {
        SceneManager.vikingControl.vikingRevival.UnfreezeCharacter();
    }
}
