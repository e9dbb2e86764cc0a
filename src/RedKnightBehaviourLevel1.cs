/*
 * Drives the red knight on level 1. After setup it walks to the kettle checkpoint. While a
 * Player-tagged collider stays in its trigger, it moves to the wait checkpoint and faces the
 * kettle. When the player leaves and the viking is alive, it goes back to the kettle. Choosing
 * "fight" in the dialog walks the viking to a stay point, plays the fight video, then starts the
 * battle, where the knight walks to the viking and attacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RedKnightBehaviourLevel1 : NPCLevelBehaviour {

    public VideoPlayer videoPlayer;
    public RedKnight knightScript;
    public event System.Action onBattleStarted;
    List<GameObject> checkpoints;
    GameObject kettlePosition;
    GameObject waitPosition;
    bool playerSeen = false;
    bool onWaitingPosition = false;
    bool moving = false;

    /// <summary>
    /// Checkpoints are found by tag, then by exact object name. FirstOrDefault leaves a field null
    /// if no checkpoint has that name. GotReadyToSave is called only after initialized is set.
    /// </summary>
    public override void InitializeBehaviour() {
        videoPlayer = FindObjectOfType<VideoPlayer>();
        knightScript = FindObjectOfType<RedKnight>();
        checkpoints = GameObject.FindGameObjectsWithTag("NPCCheckpoints").ToList();
        kettlePosition = checkpoints.Where(x => x.name.Equals("KnightKettleCheckpoint")).FirstOrDefault();
        waitPosition = checkpoints.Where(x => x.name.Equals("KnightWaitCheckpoint")).FirstOrDefault();
        initialized = true;
        GotReadyToSave();
    }

    void Start() {
        base.Start();
        transform.Find("VisionArea").gameObject.SetActive(true);
        // The callback clears onWaitingPosition, so Update treats the knight as standing at the
        // kettle once this first walk ends.
        StartCoroutine(knightScript.MoveToPoint(kettlePosition.transform.position, 1f, 4f, () => {
            onWaitingPosition = false;
        }));
    }

    private void OnTriggerStay2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            playerSeen = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            playerSeen = false;
        }
    }

    void Update() {
        // This runs every frame, so moving keeps a single MoveToPoint coroutine running
        // until its callback sets onWaitingPosition.
        if (playerSeen && !onWaitingPosition && !moving) {
            moving = true;
            StartCoroutine(knightScript.MoveToPoint(waitPosition.transform.position, 1f, 4f, () => {
                knightScript.LookToTarget(kettlePosition.transform.position);
                onWaitingPosition = true;
                moving = false;
            }));
        }
        // Returning to the kettle also requires the viking to be alive, so after KillEnemy the
        // knight stays where the attack left it.
        if (!playerSeen && onWaitingPosition && !moving && SceneManager.vikingDeath.alive) {
            moving = true;
            StartCoroutine(knightScript.MoveToPoint(kettlePosition.transform.position, 1f, 4f, () => {
                onWaitingPosition = false;
                moving = false;
            }));
        }
    }

    public void RunChoiceDialog(StayPoint vikingFightPoint) {
        // Only the "fight" result does anything; any other result ends the dialog with no effect.
        // The steps run strictly in order: the walk's callback plays the video, and the video's
        // callback starts the battle.
        SceneManager.Dialogs.script.many("redKnightFight", result => {
            switch (result) {
                case "fight":
                    vikingFightPoint.WalkByAI(() => {
                        videoPlayer.PlayVideo("Movies/FightLevel1", true, true, () => {
                            StartBattle();
                        }, true);
                    }, true);
                    break;

                default:
                    break;
            }
        });
    }

    void StartBattle() {
        // Subscribers are told about the battle before the viking turns to face the knight and
        // takes his battle stance.
        if (onBattleStarted != null) onBattleStarted();
        SceneManager.viking.GetComponent<FacingFlipper>().FlipToTarget(gameObject);
        SceneManager.vikingControl.BattleStance(true).Then(() => {
            // The target is the viking's position read when the stance promise resolves, so the
            // knight walks to where the viking stands at that moment.
            StartCoroutine(knightScript.MoveToPoint(SceneManager.viking.transform.position, 2f, 4f, () => {
                knightScript.Attack(KillEnemy);
            }));
        });
    }
    void KillEnemy() {
        SceneManager.vikingDeath.Die(StoryEventName.KilledByRedKnight);
        // StopAllCoroutines can cancel a patrol move before its callback runs, so moving is
        // cleared here by hand; otherwise Update would never start another move.
        StopAllCoroutines();
        moving = false;
    }
}
