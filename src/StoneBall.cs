/*
 * A physics stone that falls when Cut is called and can then be turned into a usable object. Cut
 * makes the rigidbody dynamic, records isCutted and plays the chain sound. If
 * makeActivatableAfterCut is set, one second later it freezes the body, turns the collider into a
 * trigger and moves it to layer 12. Activating with a pick in the inventory plays the hit
 * animation, then hides the stone and trades the pick for meat; otherwise a boulder dialog runs.
 * LoadFromState rebuilds the renderer, collider and layer from the three saved flags.
 */
using System.Collections;
using UnityEngine;

public class StoneBall : ActivatableObject 
{
    #region Serializable

    public AudioSource audioSource;
    public AudioClip chainSound;

    public   System.Collections.Generic.List<VolumedAudioClip> hitSounds;

    public Rigidbody2D rigidbody;

    public Collider2D collider;

    public bool makeActivatableAfterCut;

    public System.Collections.Generic.List<StayPoint> stayPoints;

    public UnityEngine.Events.UnityEvent OnLoadedAsFree;

    #endregion

    #region Unity messages

    public override void Awake()
    {
        base.Awake();
        // Both components are looked up on this GameObject, so it must carry a MeshRenderer and an
        // Animator.
        renderer = GetComponent<MeshRenderer>();
        animator = GetComponent<Animator>();
    }

    #endregion

    #region ActivatableObject

    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.PICK) && !state.isUsed)
        {
            // isUsed is set right away, before the activity finishes, so another activation during
            // the animation already fails.
            state.isUsed = true;
            SceneManager.inventory.SelectItem(ItemName.PICK);
            
            StartCoroutine(
                ShowActivity(
                    after: () =>
                    {
                        // Runs in ShowActivity's after callback: the meat is given and the pick
                        // spent only then, while the hit trigger fires at animation start.
                        SceneManager.inventory.Pick(new Item(ItemName.MEAT));
                        renderer.enabled = false;
                        SceneManager.inventory.Spend(ItemName.PICK);
                        SceneManager.inventory.SelectAnyWeapon();
                    },
                    onAnimationStart: () =>
                    {
                        animator.SetTrigger(HIT_TRIGGER);
                    },
                    ItemName.AXE,
                    finishAction: null,
                    itemUseSounds: hitSounds));
            
            return ActivationResult.Successful;
        }
        
        // Reached when the pick is missing or the stone was already used; Predict reports Dialog
        // for the same case.
        SceneManager.Dialogs.script.many("boulder");
        
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.PICK) && !state.isUsed)
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Dialog;
    }
    
    #endregion

    [ContextMenu("Cut")]
    public void Cut()
    {
        // Turning kinematic off lets physics drop the stone.
        rigidbody.isKinematic = false;
        state.isCutted = true;
        
        audioSource.PlayOneShot(chainSound);
        
        // Without makeActivatableAfterCut the stone stays a dynamic body and isActivatable stays
        // false.
        if (makeActivatableAfterCut)
            StartCoroutine(MakeActivatableRoutine());
    }

    #region SaveLoadService

    public override ScriptState SaveToState()
    {
        return state;
    }
    

    #endregion
    
    private IEnumerator MakeActivatableRoutine()
    {
        yield return new WaitForSeconds(1f);
        MakeActivatable();
    }

    private void MakeActivatable()
    {
        gameObject.layer = 12;
        // With kinematic back on and velocity and spin set to zero, the stone freezes where it
        // came to rest after the one-second wait.
        rigidbody.isKinematic = true;
        rigidbody.velocity = Vector2.zero;
        rigidbody.angularVelocity = 0f;
        collider.isTrigger = true;

        state.isActivatable = true;
    }
    
    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as StoneState;
        // The body is made kinematic on every load, so a stone saved while falling comes back
        // frozen.
        rigidbody.isKinematic = true;
        gameObject.SetActive(true);

        if (state != null)
        {
            if (state.isCutted)
            {
                collider.isTrigger = true;
                gameObject.layer = 12;
                // A used stone stays hidden after load, matching the renderer being turned off in
                // the activation callback.
                renderer.enabled = !state.isUsed;

                // Lets scene listeners restore whatever depends on a stone that had already become
                // activatable.
                if (state.isActivatable)
                    OnLoadedAsFree.Invoke();
            }
            else
            {
                renderer.enabled = true;
                collider.isTrigger = false;
                gameObject.layer = 16;
            }
        }
        
        base.LoadFromState(scriptState);
    }

    protected override StayPoint BestStayPoint()
    {
        // Picks the stay point nearest the viking by straight-line distance; for points 2 and 5
        // units away, the 2-unit one wins.
        return
            stayPoints.MinBy(sp =>
                (sp.transform.position - SceneManager.viking.transform.position)
                .magnitude);
    }
    
    [System.Serializable]
    public class StoneState : ScriptState
    {
        public bool isCutted;
        public bool isActivatable;
        public bool isUsed;
    }
    
    private MeshRenderer renderer;
    private Animator animator;

    private StoneState state = new StoneState();

    #region Constants

    private const string HIT_TRIGGER = "Hit";

    #endregion
}
