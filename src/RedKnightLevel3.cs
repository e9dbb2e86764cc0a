/*
 * Controls the red knight during level 3. Frighten records RedKnightFrightened, sets the animator
 * flag and slides rootContainer from idlePoint to hangPoint, and AnimationEventHanging raises
 * onHanging for listeners such as the sword. Dialog start and end events from DialogManager are
 * routed to StartTalk and EndTalk, with the start routed only for two dialog names.
 */
using UnityEngine;
using System.Collections;
using Prime;

public class RedKnightLevel3 : DieWithGloryScript
{
    /// <summary>
    /// Starts with an empty handler so it can be raised without a null check.
    /// </summary>
    public event System.Action onHanging = () => {};

    public Transform rootContainer;
    public Transform hangPoint;
    public Transform idlePoint;
    
    private Animator animator;

    public override void Awake()
    {
        base.Awake();

        DialogManager.onDialogStarted += OnDialogStarted;
        DialogManager.onDialogEnded += OnDialogEnded;

        animator = GetComponent<Animator>();
    }

    private void OnDialogStarted(string dialogName)
    {
        if(dialogName == "onSecondFloor" || dialogName == "redKnight")
        {
            StartTalk();
        }
    }

    private void OnDialogEnded()
    {
        EndTalk();
    }

    /// <summary>
    /// The dialog events are static, so without unsubscribing they would keep calling this object
    /// after it is destroyed.
    /// </summary>
    protected void OnDestroy()
    {
        DialogManager.onDialogStarted -= OnDialogStarted;
        DialogManager.onDialogEnded -= OnDialogEnded;
    }
    
    public void Frighten()
    {
        animator.SetBool("Frightened", true);
        LevelManager.SetFact(Fact.RedKnightFrightened, true);

        StartCoroutine(MoveToHangPosition());
    }
	
	public void StartTalk()
	{
	}

	public void EndTalk()
	{
	}

    public void AnimationEventHanging()
    {
        onHanging();    
    }

    private IEnumerator MoveToHangPosition()
    {
        float progress = 0;
        // progress grows by frame time, so the slide takes about one second.
        while (progress < 1)
        {
            rootContainer.transform.position = Vector2.Lerp(idlePoint.position, hangPoint.position, progress);
            progress += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }
}
