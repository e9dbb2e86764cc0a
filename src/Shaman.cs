/*
 * An NPC that confronts the viking unless a worn Costume is found on him. SeeViking runs the
 * "shaman" dialog. A "leave" result walks the viking to pushPoint automatically, and an "attack"
 * result fires the attack animation and disables his Move component. After the dialog, the
 * NeedToFindDisguise fact is set to whether the costume is missing from the inventory.
 * KillVikingAnimationEvent strikes lightning at the viking, and the lightning's ground hit,
 * subscribed while this component is enabled, kills him.
 */
using UnityEngine;

public class Shaman : ActivatableNPC
{
    public GameObject pushPoint;
    public Lightning lightning;

    [SerializeField]
    private Animator animator;
    private const string TICKLE_ANIMATOR_TRIGGER = "Tickle";
    private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
    private const string DRUNK_ANIMATOR_BOOL = "Drunk";

    //***********************************************************

    void OnEnable()
    {
        lightning.OnGroundHit += KillPlayer;
    }

    void OnDisable()
    {
        lightning.OnGroundHit -= KillPlayer;
    }

    //***********************************************************

    public void SeeViking()
    {
        var costume = SceneManager.viking.GetComponent<Costume>();
        if(costume != null && costume.IsWeared)
        {
            return;
        }
        DialogManager.RunDialog("shaman", (string result) => 
        {
            if(result == "leave")
            {
                SceneManager.viking.GetComponent<AIController>().AutoMoveTo(pushPoint);
            }
            else if(result == "attack")
            {
                Attack();
                SceneManager.viking.GetComponent<Move>().enabled = false;
            }
        }, after: () =>
        {
            LevelManager.SetFact(Fact.NeedToFindDisguise, !SceneManager.inventory.Contains(ItemName.TRIBESMEN_COSTUME));
        });
    }


    //***********************************************************

    private void Attack()
    {
        animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
    }

    //***********************************************************

    private void KillVikingAnimationEvent()
    {
        // Takes the viking's position at the moment of this call, not at the time the attack was
        // triggered.
        lightning.Hit(SceneManager.viking.transform.position);
    }

    //***********************************************************

    private void KillPlayer()
    {
        SceneManager.vikingDeath.Die(StoryEventName.KilledByShaman);
    }

    //***********************************************************
}
