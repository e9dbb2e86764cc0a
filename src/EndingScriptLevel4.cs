/*
 * Plays the level ending after the jabberwocky goes into the boiler. Awake subscribes to
 * Boiler.OnJabberWockyFed, and the reported flag chooses the herbivorous branch for vegan soup or
 * the predator branch for meat. Each branch spawns its creature and asks LevelManager whether that
 * story event is the declared one. It then either stops and lets RestoreBoilerState undo the
 * attempt, or plays a video, a dialog and a timed scene that ends in the viking's death. Both
 * branches pause by polling local flags that callbacks clear.
 */
using UnityEngine;
using System.Collections;

public class EndingScriptLevel4 : MonoBehaviour
{
    public Boiler boiler;
    public Shaman shaman;
    public BardLevel4 bard;
    public Warlock warlock;
    public Jabberwocky predatorJabberwocky;
    public Jabberwocky herbivorousJabberwocky;
    public GameObject playerStayPoint;
    public WayPoint goodJabbPathDown;
    public WayPoint goodJabbPathAway;
    public VideoPlayer videoPlayer;

    private void Awake()
    {
        boiler.OnJabberWockyFed += RunJabberWockyEnding;
    }

    [ContextMenu("Test vegan")]
    public void TestVegan()
    {
        RunJabberWockyEnding (true);
    }

    [ContextMenu("Test predator")]
    public void TestPredator()
    {
        RunJabberWockyEnding (false);
    }

    private void RunJabberWockyEnding(bool isVeganFood)
    {
        if (isVeganFood)
        {
            StartCoroutine(HerbivorousJabberWockyRoutine());
        }
        else
        {
            StartCoroutine(PredatorJabberWockyRoutine());
        }
    }

    private void RestoreBoilerState()
    {
        // Finds the boiler by type, so the unlock below matches LockControlsBy(this) in
        // Boiler.AddJabberwockyRoutine as long as the scene has only one boiler.
        var boiler = FindObjectOfType<Boiler>();
        // Together with the lines below, this returns the ingredients and the jabberwocky item and
        // clears JabberwockyDropped, so the soup can be made again.
        boiler.ResetState();
        predatorJabberwocky.Visible = false;
        herbivorousJabberwocky.Visible = false;
        SceneManager.inventory.Pick(ItemName.JABBERWOCKY);
        LevelManager.SetFact(Fact.JabberwockyDropped, false, false);
        SceneManager.vikingControl.UnlockControls(boiler);
        SceneManager.vikingControl.LieDownForDuration(1, true);
        FindObjectOfType<FlashEffect>().Flash();
    }

    private IEnumerator PredatorJabberWockyRoutine ()
	{
        // Cleared by the endEvilJab dialog callback; the loop after that dialog waits on this
        // flag.
        bool jabberwockyLocked = true;
        yield return new WaitForSeconds(3f);
        predatorJabberwocky.Visible = true;
        predatorJabberwocky.Birth();

        // A false result ends the routine here, and RestoreBoilerState is passed to run after the
        // failure dialogue.
        if (!LevelManager.Instance.CheckDeclaredEvent(TriggerName.Jabberwocky, StoryEventName.PredatorJabberWocky, Fail.JABB_HERBIVOROUS, afterDialogue: RestoreBoilerState))
        {
            yield break;
        }

        LevelManager.SetFact(Fact.OpponentFounded, true, false);
        yield return new WaitForSeconds(5f);
        bool videoIsPlaying = true;
        // The completion callback clears videoIsPlaying, and the loop below checks it once per
        // frame.
        videoPlayer.PlayVideo("Movies/EndingLevel_4_2", true, true, () => { videoIsPlaying = false; }, true);
        while (videoIsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        SceneManager.Dialogs.script.once("endEvilJab", result => jabberwockyLocked = false);
        warlock.Laugh();
        while (jabberwockyLocked)
        {
            yield return new WaitForEndOfFrame();
        }
        predatorJabberwocky.walker.StartWalk(false);
        predatorJabberwocky.Run();
        // From here the waits are fixed: 5.6, 3 and 2 seconds pass before the viking dies, about
        // 10.6 seconds after the run starts.
        yield return new WaitForSeconds(5.6f);      
        warlock.Laugh();
        bard.RunAway();
        yield return new WaitForSeconds(3);
        warlock.ShotUp();
        yield return new WaitForSeconds(2);
        SceneManager.vikingDeath.Die(StoryEventName.PredatorJabberWocky);
    }

    private IEnumerator HerbivorousJabberWockyRoutine ()
	{
        bool jabberwockyLocked = true;
        yield return new WaitForSeconds(1f);
		// Walks the viking to playerStayPoint and, on arrival, sets its facing if it has a
		// FacingFlipper.
		SceneManager.viking.GetComponent<AIController>().AutoMoveTo(playerStayPoint, () => {
			var facing = SceneManager.viking.GetComponent<FacingFlipper>();
			if(facing != null){
				facing.SetFacing(true);
			}
		}, false);
        yield return new WaitForSeconds(2f);
        herbivorousJabberwocky.Visible = true;
        herbivorousJabberwocky.Birth();

        // Same check as in the predator branch, with the story event and the fail reason swapped.
        if (!LevelManager.Instance.CheckDeclaredEvent(TriggerName.Jabberwocky, StoryEventName.HerbivorousJabberWocky, Fail.JABB_PREDATOR, afterDialogue: RestoreBoilerState))
        {
            yield break;
        }

        LevelManager.SetFact(Fact.OpponentFounded, true, false);
        yield return new WaitForSeconds(3f);
        bool videoIsPlaying = true;
        videoPlayer.PlayVideo("Movies/EndingLevel_4_1", true, true, () => { videoIsPlaying = false; }, true);
        while (videoIsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        herbivorousJabberwocky.Lick();
        yield return new WaitForSeconds(1.5f);
        herbivorousJabberwocky.Walk();
        // startWayPont is set before each StartWalk; it chooses the path down here and the path
        // away later.
        herbivorousJabberwocky.walker.startWayPont = goodJabbPathDown;
        herbivorousJabberwocky.walker.StartWalk(false);
        yield return new WaitForSeconds(4f);
        bard.Talk(true);
        // The dialog callback both releases the wait below and stops the bard talking.
        SceneManager.Dialogs.script.once("endKindJab", result => { jabberwockyLocked = false; bard.Talk(false); });
        while (jabberwockyLocked)
        {
            yield return new WaitForEndOfFrame();
        }
        warlock.Attack(bard.gameObject);
        yield return new WaitForSeconds(1f);
        bard.Die();
        yield return new WaitForSeconds(1f);
        herbivorousJabberwocky.Walk();
        herbivorousJabberwocky.walker.startWayPont = goodJabbPathAway;
        herbivorousJabberwocky.walker.StartWalk(false);
        yield return new WaitForSeconds(1f);
        warlock.ShotUp();
        yield return new WaitForSeconds(2);
        SceneManager.vikingDeath.Die(StoryEventName.HerbivorousJabberWocky);
    }
}
