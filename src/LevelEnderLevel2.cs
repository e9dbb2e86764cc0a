/*
 * Ends level 2. If the FlowerDragon trigger was declared as SparedDragon, it plays the dragon
 * fight video, turns on the camera offer and walks the viking away before setting Done and calling
 * after. Otherwise it finishes at once; after may be null in either case.
 */
using System;

public class LevelEnderLevel2 : LevelEnder
{
    public VideoPlayer videoPlayer;
    public StayPoint goAwayPosition;
    public CameraOffer cameraOffer;

    public override bool Done { get; protected set; }

    public override void Run(Action after)
    {
        if (Singleton<LevelManager>.Instance.levelSession.constant.declaredTriggers[TriggerName.FlowerDragon] == StoryEventName.SparedDragon)
        {
            videoPlayer.PlayVideo("Movies/DragonFight_1_2", true, true, () =>
            {
                cameraOffer.valueSetter.Active = true;

                goAwayPosition.WalkByAI(()=> { 
                    Done = true;
                    if (after != null) after();
                }, false);
            }, true);
        }
        else 
        {
            Done = true;
            if (after != null) after();
        }
    }
}
