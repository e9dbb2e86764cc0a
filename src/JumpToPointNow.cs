/*
 * Offers a jump that is available only when the viking's most recent collision was with onlyFrom.
 * Executing jumps and then walks to target by AI. Touching ground during execution hands control
 * back through AIController.
 */
using UnityEngine;

public class JumpToPointNow : ActivatableAction 
{
    public StayPoint target;
    public GameObject onlyFrom;

    bool executing = false;
    bool able = false;

    void Start()
    {
        SceneManager.viking.GetComponent<CollisionListener>().onCollisionEnter += (obj) =>
        {
            if (executing && obj.gameObject.CompareTag(Tags.ground))
            {
                SceneManager.viking.GetComponent<AIController>().ReturnControl();
            }

            // Any other collision, or any collision during execution, makes the action
            // unavailable, so only the latest contact counts.
            if (obj.gameObject == onlyFrom && !executing)
            {
                able = true;
            }
            else
            {
                able = false;
            }
        };
    }

    protected override void ExecuteAction()
    {
        able = false;
        
        SceneManager.viking.GetComponent<VikingJump>().Use();

        executing = true;

        target.WalkByAI(() => { executing = false; });
    }

    public override bool IsActionEnabledForInteraction()
    {
        return able;
    }
}
