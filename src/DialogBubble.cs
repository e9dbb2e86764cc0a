/*
 * Drives an animated dialog cloud through open and close cycles and exposes each cycle as a
 * promise. Show tints the cloud's images, fires the animator's Show trigger and returns a promise
 * that Opened resolves when the CloudOpening state behaviour exits. Hide fires Hide and returns a
 * promise that Closed resolves when CloudClosing exits. isOpened gates both, so a repeated call
 * gets an already resolved promise, and OnDisable rejects whichever promise is still pending.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using RSG;
using UnityEngine.UI;

public class DialogBubble : MonoBehaviour
{
    public Animator animator;
	public GameObject textContainer;
    /// <summary>
    /// When true and Target is set, LateUpdate moves the animator's object to the target every
    /// frame.
    /// </summary>
    public bool isCenteredOnTarget = true;

    public Transform Target { get; set; }
    protected bool isOpened;

    const float TEXT_DELAY = 0.5f;
    const string SHOW_ANIMATOR_TRIGGER = "Show";
    const string HIDE_ANIMATOR_TRIGGER = "Hide";

    event Action onOpened = delegate {};
    event Action onClosed = delegate { };

    /// <summary>
    /// Pending close and open promises; each is set to null once resolved or rejected, so a later
    /// state exit only raises the event.
    /// </summary>
    Promise close;
    Promise open;

    /// <summary>
    /// Runs from Start; the local close and open here are the state behaviours, and their exit
    /// events complete the promise fields of the same names.
    /// </summary>
    void Subscribe()
    {
        animator = GetComponentInChildren<Animator>();

        var close = animator.GetBehaviour<CloudClosing>();
        if (close != null)
        {
            close.onStateExit += Closed;
        }

        var open = animator.GetBehaviour<CloudOpening>();
        if (open != null)
        {
            open.onStateExit += Opened;
        }
    }

    public virtual void Awake()
    {
    }

    void Start()
    {
        Subscribe();
    }

    public IPromise Show(string character = "")
    {
        if (!isOpened)
        {
            isOpened = true;
            gameObject.SetActive(true);
            animator
                .GetComponentsInChildren<Image>()
                .ToList()
                .ForEach(image => image.color = CharacterDialogColors.GetColor(character));
            
            // Clears a Hide trigger still queued from an earlier Hide so it cannot fire right
            // after this Show.
            animator.ResetTrigger(HIDE_ANIMATOR_TRIGGER);
            // The text appears 0.5 s later through CheckedShowText, which skips it if Hide ran in
            // the meantime.
            TimeManager.Wait(TEXT_DELAY)
                .Then(CheckedShowText)
                .Done();
            return Open();
        }

        return Promise.Resolved();
    }

    IPromise Open()
    {
        // Show has just activated the object, so this fails only when a parent is inactive; the
        // open animation could then never reach its exit event.
        if (!gameObject.activeInHierarchy)
        {
            return Promise.Rejected(new Exception(string.Format("Dialog bubble {0} disabled at the begginning of open animation", name)));
        }

        animator.SetTrigger(SHOW_ANIMATOR_TRIGGER);
        open = new Promise();
        return open.WithName("Open " + name);
    }

    IPromise Close()
    {        
        if (!gameObject.activeInHierarchy)
        {
            return Promise.Rejected(new Exception(string.Format("Dialog bubble {0} disabled at the begginning of close animation", name)));
        }
        animator.SetTrigger(HIDE_ANIMATOR_TRIGGER);
        close = new Promise(); ;
        return close.WithName("Close " + name);
    }

    void SetRootPosition(Vector3 pos)
    {
        // Keeps the root's own z so that only x and y follow the target.
        animator.gameObject.transform.position = new Vector3(pos.x, pos.y, animator.gameObject.transform.position.z);
    }

    void CheckedShowText()
    {
        if (isOpened)
        {
			textContainer.SetActive(true);
        }
    }    

    public IPromise Hide()
    {
        if (isOpened)
        {
            isOpened = false;
            // Clearing Target stops LateUpdate from moving the cloud while it closes.
            Target = null;
            OnHide();
            return Close();
        }
        return Promise.Resolved();
    }

    protected virtual void OnHide(){}

    void Closed()
    {
        // Only a pending promise is resolved, but onClosed is raised on every exit, including
        // exits with no promise waiting.
        if (close != null && close.CurState == PromiseState.Pending)
        {
            close.Resolve();
            close = null;
        }
        onClosed();
    }

    void Opened()
    {
        if(open != null && open.CurState == PromiseState.Pending)
        {
            open.Resolve();
            open = null;
        }
        onOpened();
    }

    void LateUpdate()
    {
        if (Target != null && isCenteredOnTarget)
        {
            SetRootPosition(Target.position);
        }
    }

    void OnDisable()
    {
        // Resets isOpened so the next Show runs in full, and rejects pending promises so that
        // chains waiting on them fail instead of waiting on an animation that has stopped.
        isOpened = false;

        if (close != null && close.CurState == PromiseState.Pending)
        {
            close.Reject(new Exception("DialogBubble was disabled during close animation"));
            close = null;
        }

        if (open != null && open.CurState == PromiseState.Pending)
        {
            open.Reject(new Exception("DialogBubble was disabled during open animation"));
            open = null;
        }
    }
}
