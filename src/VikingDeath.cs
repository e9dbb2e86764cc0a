/*
 * Detects and handles the viking's death. A head hit while grounded, or leaving every level bound,
 * calls Die with a cause; for leaving the bounds, the cause depends on the level. Die records the
 * cause and the VikingDie fact, disables VikingControl and physics, and releases the rope. It then
 * raises OnDeath and, four seconds later, has LevelManager finish the level with that cause's
 * ending. Revive runs on checkpoint load and reverses those steps.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class VikingDeath : MonoBehaviour {

    /// <summary>
    /// When true, Die returns at once and the viking cannot die.
    /// </summary>
    public bool iddqd;
    /// <summary>
    /// Guards Die and Revive so each runs once per change.
    /// </summary>
    public bool alive = true;
    /// <summary>
    /// allows to not show end screen at death
    /// </summary>
    [NonSerialized]
    public bool showStatusPanelOnRespawn = true;
    private Animator animator;
    /// <summary>
    /// Starting with empty handlers lets Die and Revive invoke these without null checks;
    /// OnVikingGhost has none and is checked before use.
    /// </summary>
    public event Action<StoryEventName> OnDeath = (StoryEventName cause) => { };
    public event Action OnRevive = () => { };
    public event Action<VikingGhost> OnVikingGhost;
    
    const string ALIVE_ANIMATOR_BOOL = "Alive";
    /// <summary>
    /// Fetched once in Awake. Update treats a position inside none of these rects as falling out of
    /// the level.
    /// </summary>
    private List<Rect> bounds;
    public StoryEventName Cause { get; private set; }
    
    void Awake () 
    {
        animator = GetComponent<Animator>();
        bounds = LevelBoundsHelper.GetLevelBounds();
        SceneManager.vikingDeath = this;
    }
    
    void Start()
    {
        Singleton<LevelManager>.Instance.OnCheckPointLoaded += Revive;
    }

    /// <summary>
    /// Kills only when the downward ground check also collides; a head hit while airborne is
    /// ignored.
    /// </summary>
    public void HeadHit(StoryEventName death) 
    {
        if(SceneManager.vikingGroundCheck.down.Collided())
            Die (death);
    }

    /// <summary>
    /// Runs every frame while out of bounds, but Die returns early once dead. Rect.Contains ignores
    /// z.
    /// </summary>
    void Update()
    {
        //falling out of the level
        if (!bounds.Any(b => b.Contains(transform.position))) {
            StoryEventName killer;
            switch (Extensions.LevelBySceneName(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name))
            {
                case Level.Tar:
                     killer = StoryEventName.FallToAbyss;
                     break;
                case Level.Lava:
                     killer = StoryEventName.FallToLava;
                     break;
                case Level.Mushrooms:
                     killer = StoryEventName.FallToWaterfall;
                     break;
                  default:
                     killer = StoryEventName.OutOfBounds;
                     break;
            }
            Die(killer);
        }
    }

    public void Die(StoryEventName cause) 
    {
        if (!alive || iddqd) {
            return;
        }
        Debug.Log("Die: " + cause);
        Cause = cause;
        
        //it's important
        LevelManager.SetFact(Fact.VikingDie, true, false);
        
        // Controls are reset before VikingControl is disabled.
        SceneManager.vikingControl.ResetControls();
        SceneManager.vikingControl.enabled = false;
        
        alive = false;
        animator.SetBool(ALIVE_ANIMATOR_BOOL, alive);
        
        // Detaches from any parent so the body no longer moves with it.
        transform.SetParent(null);
        
        // A kinematic body with zero velocity stays where it died.
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        
        GetComponent<AntiSlope>().enabled = false;
        
        if(GetComponent<RopeControl>().onRope){
            GetComponent<RopeControl>().ReleaseRope();
        }
        
        OnDeath(cause);
        
        // Respawn follows four seconds later on every death.
        StartCoroutine(RespawnAfterTime(4));
    }
    
    IEnumerator RespawnAfterTime(float time){
        yield return new WaitForSeconds(time);
        Respawn();
    }
    
    /// <summary>
    /// No effect when already alive. It returns control from AIController and re-enables movement.
    /// The 1-second lie-down then keeps input locked until the 3-second stand-up ends.
    /// </summary>
    public void Revive () 
    {
        if(!alive)
        {
            alive = true;
            animator.SetBool(ALIVE_ANIMATOR_BOOL, alive);
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<AIController>().ReturnControl();
            
            SceneManager.vikingControl.enabled = true;
            GetComponent<AntiSlope>().enabled = true;
            SceneManager.vikingControl.LieDownForDuration(1, true);
            OnRevive();
        }
        
    }

    /// <summary>
    /// Passes the stored death cause and the status-panel flag to LevelManager.
    /// </summary>
    public void Respawn () 
    {
        Debug.LogFormat("Respawn, checkEndingStatusOnRespawn = {0}", showStatusPanelOnRespawn);
        Singleton<LevelManager>.Instance.FinishLevelWithEnding(Cause, showStatusPanelOnRespawn);
    }

    /// <summary>
    /// Places a pooled ghost at the viking and makes it fly up. Subscribers are notified only if it
    /// carries VikingGhost.
    /// </summary>
    void CreateVikingGhost()
    {
        var ghostGameObject = PoolManager.GetGameObject("Characters/Ghost/Ghost");
        ghostGameObject.transform.position = transform.position;
        var ghost = ghostGameObject.GetComponent<VikingGhost>();
        if (ghost != null) {
            ghost.FlyUp();
            
            var e = OnVikingGhost;
            if (e != null) {
                e (ghost);
            }
        }
    }

    /// <summary>
    /// Places a pooled grave 2 units above the viking, offset by 0.05 in z, moving up at speed 1
    /// and upright.
    /// </summary>
    void CreateGrave()
    {
        var grave = PoolManager.GetGameObject("Environment/Grave/Grave").transform;
        grave.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 1);
        grave.GetComponent<Rigidbody2D> ().rotation = 0;
        var pos = transform.position;
        grave.position = new Vector3(pos.x, pos.y + 2f, pos.z + 0.05f);
    }
    /// <summary>
    /// Checks the singleton for null before unsubscribing Revive.
    /// </summary>
    private void OnDisable()
    {
        if (Singleton<LevelManager>.Instance != null) {
            Singleton<LevelManager>.Instance.OnCheckPointLoaded -= Revive;
        }
    }
}
