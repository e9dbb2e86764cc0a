/*
 * Keeps a gate kinematic until a StoneBall strikes it. That hit marks it broken, plays the
 * breaking clip and hands the body to physics. After that, any VikingControl it collides with dies
 * by a head hit. The broken flag is the only saved state: on load a broken gate is deactivated
 * outright, while an intact one is re-enabled and made kinematic again.
 */
using UnityEngine;

public class GatesTrap : DieWithGloryScript
{
    [System.Serializable]
    class State : ScriptState
    {
        public bool isBroken;
    }

    public AudioSource audioSource;
    public AudioClip breakingSound;
    public Rigidbody2D rigidbody;

    private bool isBroken;


    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        var state = scriptState as State;
        if (state != null)
        {
            isBroken = state.isBroken;
            if (isBroken)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                rigidbody.isKinematic = true;
            }
        }
    }

    public override ScriptState SaveToState()
    {
        return new State()
        {
            isBroken = isBroken
        };
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        var barrel = collision.gameObject.GetComponent<StoneBall>();
        if (barrel != null && !isBroken)
        {
            isBroken = true;
            audioSource.PlayOneShot(breakingSound);
            rigidbody.isKinematic = false;
            // Returning here keeps the breaking hit itself from also being tested as a viking hit.
            return;
        }

        var viking = collision.gameObject.GetComponent<VikingControl>();
        if(!rigidbody.isKinematic && viking != null)
        {
            SceneManager.vikingDeath.Die(StoryEventName.HeadHit);
        }
    }

}
