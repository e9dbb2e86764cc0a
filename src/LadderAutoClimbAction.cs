/*
 * An action that walks the viking to a start point and then begins climbing the ladder, clearing
 * the on-ladder fact when the ladder is released.
 */
using UnityEngine;

    public class LadderAutoClimbAction : ActivatableAction
    {
        public Ladder ladderToClimb;
        public bool climbUp;
        public StayPoint startClimbPoint;

        void Start()
        {
            LadderControl l = SceneManager.ladderControl;
            if (l != null)
            {
                // Subscribed to every ladder release, with no check of which ladder or action
                // caused it.
                l.onLadderReleased += FinishAction;
            }
        }

        protected override void ExecuteAction()
        {
            startClimbPoint.WalkByAI(() =>
            {
                // The base execution runs only after the AI reaches the start point, not when the
                // action is first triggered.
                base.ExecuteAction();
                ladderToClimb.ClimbDirection = climbUp ? 1 : -1;
                ladderToClimb.Activate();
                LevelManager.SetFact(Fact.OnLadder, true, false);
			}, true);
        }


        void FinishAction()
        {
            LevelManager.SetFact(Fact.OnLadder, false, false);

            // Re-enables each collider in the inherited list, if one is set.
            if (collidersToDisable != null)
            {
                collidersToDisable.ForEach(coll => coll.enabled = true);
            }
        }

    public override bool IsActionEnabledForInteraction()
    {
        // Offered only while the viking is not already on a ladder.
        return SceneManager.ladderControl.onLadder == false;
    }
}
