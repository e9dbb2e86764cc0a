/*
 * Runs the Valhalla sequence shown after the viking dies. Start hooks the viking-death ghost
 * event, the level-completion check and the animator's state-enter listener to the virtual
 * TrackGhost, Init and EndAnimation, then hides the scene root. It also registers a camera order
 * setter that starts on the viking, and subclasses later retarget it. Init takes the found-weapon
 * and found-opponent flags and an end callback, sets the two checkmark sprites and records whether
 * this is a glory death. Subclasses decide when the sequence runs and react to the ghost and to
 * the animation's end. OnDisable detaches the three handlers Start attached.
 */
using System;
using UnityEngine;

public abstract class FlyToValhallaBase : MonoBehaviour
{
    public VikingControl viking;
    public VikingDeath vikingDeath;
    public StatusPanel status;
    public CameraFollow camera;

    public SpriteRenderer weapon;
    public SpriteRenderer opponent;
    public SpriteRenderer weaponCheck;
    public SpriteRenderer opponentCheck;
    public Sprite doneSprite;
    public Sprite undoneSprite;

    public Animator animator;
    public GameObject ghostPosition;
    public GameObject ghostPrePosition;
    public GameObject ghostGatesPosition;
    public GameObject rootObject;
    public AudioSource levelMusicSource;
    
    public AudioSource audioSource;
    public AudioClip gates;
    public AudioClip iconSound;
    public float iconSoundVolume;
    public AudioClip checkSound;

    public AudioClip flyUpMusic;
    public AudioClip flyDownMusic;

    /// <summary>
    /// Camera offset eased in while the camera follows the ghost; HEIGHT_OFFSET lifts this object
    /// that far above the ghost when the sequence starts.
    /// </summary>
    protected readonly Vector2 CAMERA_OFFSET = new Vector2(0f, 0.3f);
    protected const float HEIGHT_OFFSET = 35f;
    protected const string OPEN_ANIMATOR_TRIGGER = "Open";
    protected const string GLORY_ANIMATOR_BOOL = "Glory";
    protected const string IDLE_ANIMATOR_STATE = "Idle";
    protected const float GHOST_BACK_DISTANCE_THR = 4f;

    protected VikingGhost ghost;
    /// <summary>
    /// Cause of the previous death seen by TrackGhost, kept so a later death can be compared
    /// against it.
    /// </summary>
    protected StoryEventName lastDeath;
    protected StateMachineListener animationEnter;
    /// <summary>
    /// True only when both the weapon and the opponent were found.
    /// </summary>
    protected bool isGloryDeath;
    /// <summary>
    /// End callback passed to Init; when it is null, the subclass handles reviving the viking
    /// itself.
    /// </summary>
    protected Action closeAction;
    protected CameraOrderSetter cameraOrderSetter;
    protected CameraOrder stopCamera;
    protected CameraOrder cameraToViking;

    private void Start ()
    {
        SceneManager.vikingDeath.OnVikingGhost += TrackGhost;
        LevelManager.Instance.OnLevelCompletionStatusChecked += Init;
        // GetBehaviour gives null when the controller has no StateMachineListener, and then
        // EndAnimation is never called.
        animationEnter = animator.GetBehaviour<StateMachineListener>();
        SceneManager.vikingDeath.showStatusPanelOnRespawn = true;
        if (animationEnter != null)
        {
            animationEnter.onStateEnter += EndAnimation;
        }
        // Plays Idle and deactivates the root, so nothing shows until a subclass calls Show.
        Hide();
        
        // stopCamera has no target and is assigned to halt following; cameraToViking is the
        // starting order and the one restored after revival.
        stopCamera = new CameraOrder(null, 1);
        cameraToViking = new CameraOrder(SceneManager.viking.transform, 1);
        cameraOrderSetter = new CameraOrderSetter(CameraOrderType.BasicFollower, true, cameraToViking);
        camera.orderProvider.AddValueSetter(cameraOrderSetter);
    }

    protected virtual void EndAnimation()
    {
    }

    /// <summary>
    /// Reached through LevelManager's completion-status event; the animator is put back to Idle so
    /// a previous run's state does not carry over.
    /// </summary>
    public virtual void Init(bool weaponFounded, bool opponentFounded, bool vikingDie, Action endAction)
    {
        weaponCheck.sprite = weaponFounded ? doneSprite : undoneSprite;
        opponentCheck.sprite = opponentFounded ? doneSprite : undoneSprite;
        animator.Play(IDLE_ANIMATOR_STATE);
        isGloryDeath = weaponFounded && opponentFounded;
        closeAction = endAction;
    }

    protected void Show()
    {
        rootObject.SetActive(true);
    }

    public void Hide()
    {
        animator.Play(IDLE_ANIMATOR_STATE);
        rootObject.SetActive(false);
    }

    protected abstract bool IsEndingDeath(StoryEventName deathEvent);
    public abstract bool WillShowValhalla();

    protected virtual void TrackGhost(VikingGhost vikingGhost)
    {

    }

    private void OnDisable()
    {
        SceneManager.vikingDeath.OnVikingGhost -= TrackGhost;
        // LevelManager.Instance is null-checked before unsubscribing, because it may already be
        // gone when this object is disabled.
        if (LevelManager.Instance != null)
        {
            LevelManager.Instance.OnLevelCompletionStatusChecked -= Init;
        }
        if (animationEnter != null)
        {
            animationEnter.onStateEnter -= EndAnimation;
        }
        // Clears the respawn flag that Start set.
        vikingDeath.showStatusPanelOnRespawn = false;
    }
}
