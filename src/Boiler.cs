/*
 * Keeps a soup pot that counts vegan and meat ingredients taken from the inventory and, once
 * either count reaches three, lets the player drop the jabberwocky in. Ingredient methods spend an
 * item, remember it in itemsInBoiler and raise a count whose setter fires a progress event.
 * Activation checks readiness, then the jabberwocky, then a weapon; success runs a coroutine that
 * empties the pot, locks controls and raises OnJabberWockyFed with the diet that won. ResetState
 * undoes the dish by returning the remembered items.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using System;

public class Boiler : ActivatableObject
{

	public Animator animator;
	public AudioSource audioSource;
    public JabberwockyItem jabberwocky;
    public Transform jabberwockyRoot;

    [SerializeField] GameObject fire;
    [SerializeField] BoilerSplash splash;

    /// <summary>
    /// Handlers default to empty lambdas, so the events can be raised without a null check.
    /// </summary>
    public event Action<bool> OnJabberWockyFed = b => {};
	public event Action<int> OnVeganFoodProgressChanged = progr => {};
	public event Action<int> OnMeatFoodProgressChanged = progr => {};

	private List<ItemName> itemsInBoiler = new List<ItemName> ();
	private int m_veganFoodCount;
	private int m_meatFoodCount;

	/// <summary>
	/// Every assignment raises the matching progress event, including the zeros set in Start and
	/// values loaded from state.
	/// </summary>
	private int VeganFoodCount {
		get { return m_veganFoodCount; }
		set {
			m_veganFoodCount = value;
			OnVeganFoodProgressChanged (m_veganFoodCount);
		}
	}

	private int MeatFoodCount {
		get { return m_meatFoodCount; }
		set {
			m_meatFoodCount = value;
			OnMeatFoodProgressChanged (m_meatFoodCount);
		}
	}

	private const int NEED_VEGAN_COUNT = 3;
	private const int NEED_MEET_COUNT = 3;
	private const string EMPTYING_ANIMATOR_TRIGGER = "Empty";
	private const string IDLE_ANIMATOR_STATE = "boilerIdle";
	private const string EMPTY_ANIMATOR_STATE = "boilerEmpty";

	private bool isEmpty;

	public override void Start ()
	{
		base.Start ();
		VeganFoodCount = 0;
		MeatFoodCount = 0;
	}

	public bool SoupIsReady ()
	{
		// Needs an exact match: a count of 3 qualifies, while a count above 3 does not.
		return (VeganFoodCount == NEED_VEGAN_COUNT || MeatFoodCount == NEED_MEET_COUNT);
	}

	protected override ActivationResult ActivateInternal ()
	{
		if (SoupIsReady ()) {
			// Order matters: a missing jabberwocky returns PartialSuccess before the weapon check
			// can open the needSword dialog.
			if (!SceneManager.inventory.Contains (ItemName.JABBERWOCKY))
            {
                return ActivationResult.PartialSuccess;
            }

            if (!SceneManager.inventory.Contains(item => item.isWeapon))
            {
                SceneManager.Dialogs.script.many("needSword");
                return ActivationResult.Dialog;
            }

			AddJabberwocky();
			return ActivationResult.Successful;
		}
		
		return ActivationResult.Failed;
	}

	public override ActivationResult Predict ()
	{		
		// Returns the same result as ActivateInternal in each case but opens no dialog and starts
		// nothing.
		if (SoupIsReady ()) {
			if (!SceneManager.inventory.Contains (ItemName.JABBERWOCKY))
            {
                return ActivationResult.PartialSuccess;
            }

            if (!SceneManager.inventory.Contains(item => item.isWeapon))
            {
                return ActivationResult.Dialog;
            }

            return ActivationResult.Successful; 
        }
        return ActivationResult.Failed;
	}

	public void AddVeganFood ()
	{
        splash.MakeSplash();
        // Takes whichever of these four items FindAny returns, then spends it and records it so
        // RemoveAllFood can hand it back.
        ItemName item = SceneManager.inventory.FindAny (
			                ItemName.CABBAGE,
			                ItemName.CARROT,
			                ItemName.TOMATO_SOUP,
			                ItemName.BREAD_CAKE
		                );
		SceneManager.inventory.Spend (item, true);
		itemsInBoiler.Add (item);
		VeganFoodCount++;
	}

	public void AddMeatFoodVar1 ()
	{
        splash.MakeSplash();
        ItemName item = SceneManager.inventory.FindAny (
			                ItemName.FISH,
			                ItemName.MEAT,
			                ItemName.DRAGON_BLOOD,
			                ItemName.FISH_SWORD
		                );
		SceneManager.inventory.Spend (item, true);
		itemsInBoiler.Add (item);
		MeatFoodCount++;
	}

	/// <summary>
	/// Same as AddMeatFoodVar1, except that FISH_SWORD is not accepted.
	/// </summary>
	public void AddMeatFoodVar2 ()
	{
        splash.MakeSplash();
        ItemName item = SceneManager.inventory.FindAny (
			                ItemName.FISH,
			                ItemName.MEAT,
			                ItemName.DRAGON_BLOOD
		                );
		SceneManager.inventory.Spend (item, true);
		itemsInBoiler.Add (item);
		MeatFoodCount++;
	}

	private void RemoveAllFood ()
	{
		// Each recorded ingredient is given back as a new Item before the list is cleared and both
		// counts return to 0.
		itemsInBoiler.ForEach (item => {
			SceneManager.inventory.Pick (new Item (item), false);
		});
		itemsInBoiler.Clear ();
		Debug.LogFormat ("Remove All Food");
		VeganFoodCount = MeatFoodCount = 0;
		Debug.LogFormat ("Vegan Food: {0}", VeganFoodCount);
		Debug.LogFormat ("Meat Food: {0}", MeatFoodCount);
	}

	private void AddJabberwocky ()
	{		
		StartCoroutine (AddJabberwockyRoutine ());
	}

	private IEnumerator AddJabberwockyRoutine ()
	{
        if (VeganFoodCount == NEED_VEGAN_COUNT || MeatFoodCount == NEED_MEET_COUNT)
        {
            // Controls stay locked after this routine ends; EndingScriptLevel4.RestoreBoilerState
            // unlocks them with the boiler as the owner.
            SceneManager.vikingControl.LockControlsBy(this);
            LevelManager.SetFact(Fact.JabberwockyDropped, true, false);
            animator.SetTrigger(EMPTYING_ANIMATOR_TRIGGER);
            isEmpty = true;
            jabberwocky.SetVisible(true);
            jabberwocky.transform.SetParent(jabberwockyRoot);
            jabberwocky.transform.localPosition = Vector3.zero;
            jabberwocky.Eat();
            SceneManager.inventory.Spend(ItemName.JABBERWOCKY, true);
            // After 0.85 seconds the pot sound pauses, a splash plays and the diet is reported.
            yield return new WaitForSeconds(0.85f);
            audioSource.Pause();
            splash.MakeSplash();
            // Vegan is checked first, so if both counts equal 3 the listeners receive true.
            if (VeganFoodCount == NEED_VEGAN_COUNT)
            {
                OnJabberWockyFed(true);
            }
            else if (MeatFoodCount == NEED_MEET_COUNT)
            {
                OnJabberWockyFed(false);
            }
        }
	}

	[System.Serializable]
	public class BoilerState : ScriptState
	{
		public int veganFoodCount;
		public int meatFoodCount;
		public List<ItemName> itemsInBoiler = new List<ItemName> ();
        public bool isEmpty;
	}

	protected override void LoadFromState (ScriptState scriptState)
	{
		var state = scriptState as BoilerState;
		VeganFoodCount = state.veganFoodCount;
		MeatFoodCount = state.meatFoodCount;
		// Stores the state's list itself, so later additions also change that state object;
		// SaveToState shares its list in the same way.
		this.itemsInBoiler = state.itemsInBoiler;
        isEmpty = state.isEmpty;
        // Plays the animator state directly instead of firing the Empty trigger, so a loaded pot
        // shows its end pose at once.
        SetEmpty(isEmpty);
    }

    public void ResetState()
    {
        // Returns every ingredient to the inventory, sets both counts to zero and puts the pot
        // back in its idle animation with sound.
        RemoveAllFood();
        SetEmpty(false);
    }

    private void SetEmpty(bool empty)
    {
        animator.Play(empty ? EMPTY_ANIMATOR_STATE : IDLE_ANIMATOR_STATE);
        if (empty) {
            audioSource.Pause();
        } else {
            audioSource.Play();
        }
    }

    public override ScriptState SaveToState ()
	{
		return new BoilerState {
			meatFoodCount = this.MeatFoodCount,
			veganFoodCount = this.VeganFoodCount,
			itemsInBoiler = this.itemsInBoiler,
            isEmpty = this.isEmpty
		};
	}
}
