/*
 * Switches collisions between the character layers and the "Semicollider" layer according to
 * vertical velocity. Moving up while PreBumpedChecker is clear makes the physics ignore
 * semicolliders; moving down with it clear makes them solid again, and zero vertical velocity
 * changes nothing. The Semicollider bit in the down ground check's mask is toggled to match, and
 * an optional cooldown blocks switching until it expires.
 */
using UnityEngine;

public class SemicolliderSwitch : MonoBehaviour
{
    public CollideCheckTrigger near;

    public bool semicollidersActive = true;
    public float forbiddenToSwitchTill = -Mathf.Infinity;

    void Start()
    {
        near = transform.Find("PreBumpedChecker").GetComponent<CollideCheckTrigger>();
    }

    void Update()
    {
        if (GetComponent<Rigidbody2D>().velocity.y > 0 && !near.collided)
        {
            SetSemicollidersActive(false);
        }
        else if (GetComponent<Rigidbody2D>().velocity.y < 0 && !near.collided)
        {
            SetSemicollidersActive(true);
        }
    }

    public void SetSemicollidersActive(bool value, float coolDown = 0f)
    {
        if(TimeManager.GameTime() < forbiddenToSwitchTill)
        {
            return;
        }

        semicollidersActive = value;

        bool physicFlag = !value;

        // IgnoreLayerCollision is global, so it affects every object on these layers, not only
        // this one.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Character"),  LayerMask.NameToLayer("Semicollider"), physicFlag);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("TalkingCharacter"), LayerMask.NameToLayer("Semicollider"), physicFlag);

        
        SceneManager.vikingGroundCheck.down.layers = Extensions.setbit(SceneManager.vikingGroundCheck.down.layers, LayerMask.NameToLayer("Semicollider"), value ? 1 : 0);

        // A zero cooldown leaves any earlier lock time as it is.
        if(coolDown > 0f)
        {
            this.forbiddenToSwitchTill = TimeManager.GameTime() + coolDown;
        }
    }
}
