/*
 * Orchestrates the air ship battle as a set of public steps that other objects call in story
 * order. StartBattle saves a checkpoint and shows the battlefield; the attack methods play an
 * enemy demonstration and then a dialog; DragonAttack or EnemyShipCrash ends the fight. Every
 * cutscene locks player controls with this object as key and drives the CameraOffer on the same
 * GameObject, setting a target and zoom before activating it. Progress is recorded as level facts.
 */
using System.Collections;
using UnityEngine;

public class ShipBattle : MonoBehaviour
{
    public CameraBoundsSwitcher boundsSwitcher;
    [SerializeField]
    private float battleZoom;
    [SerializeField]
    private Transform zoomTargetBattle;
    [SerializeField]
    private Transform zoomTargetEnemyShip;
    [SerializeField]
    private LevelFlyController flyController;
    [SerializeField]
    private EnemyShip enemyShip;
    [SerializeField]
    private SafeBoat safeBoat;
    [SerializeField]
    private AirShip ship;
    [SerializeField]
    private Transform melTransform;
    [SerializeField]
    private ShipEngineFire shipFire;
    [SerializeField]
    private WayPoint enemyShipCrashWaypoint;
    [SerializeField]
    private SpyGlassEffect spyGlassEffect;
    [SerializeField]
    private Animator backgroundFleetAnimator;
    /// <summary>
    /// Taken from this GameObject in Awake, so a CameraOffer component must sit beside this one.
    /// </summary>
    private CameraOffer cameraOffer;
    
    private const string TURN_ON_SHIELD_DIALOG = "turnOnShield";
    private const string QUEST_CANNON_FIRE_DIALOG = "fireCannon";
    private const string DROP_THE_BOMB_DIALOG = "dropTheBomb";
    private const string BEFORE_BATTLE_CHECKPOINT_NAME = "BeforeBattle";

    private const string START_BATTLE_TRIGGER = "StartBattle";

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Awake()
    {
        cameraOffer = GetComponent<CameraOffer>();
    }

    private void Start()
    {
        // When a MelLevel5 exists, its transform replaces the serialized melTransform, which every
        // dialog close-up aims at.
        MelLevel5 mel = FindObjectOfType<MelLevel5>();
        if (mel != null)
        {
            melTransform = mel.transform;
        }
    }

    private void BeforeBattleCheckpoint()
    {
        Singleton<LevelManager>.Instance.OnCheckPoint(BEFORE_BATTLE_CHECKPOINT_NAME);
    }

    public void StartBattle()
    {
        BeforeBattleCheckpoint();
        LevelManager.SetFact(Fact.BattleStarted, true);
        ShowBattlefield();
    }


    [ContextMenu("ShowBattlefield")]
    private void ShowBattlefield()
    {
        StartCoroutine(ShowBattlefieldRoutine());
    }

    public void StartRightCannonFireQuest()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(melTransform, 1.5f);
        cameraOffer.valueSetter.Active = true;
        DialogManager.RunDialog(QUEST_CANNON_FIRE_DIALOG, null, null, () => {
            cameraOffer.valueSetter.Active = false;
            SceneManager.vikingControl.UnlockControls(this);
        });
        // The quest fact is set right after the dialog starts, not in its completion callback;
        // controls and camera come back only in the callback.
        LevelManager.SetFact(Fact.QuestShootRight, true);
    }

    public void StartLeftCannonFireQuest()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(melTransform, 1.5f);
        cameraOffer.valueSetter.Active = true;
        DialogManager.RunDialog(QUEST_CANNON_FIRE_DIALOG, null, null, () => {
            SceneManager.vikingControl.UnlockControls(this);
            cameraOffer.valueSetter.Active = false;
        });
        LevelManager.SetFact(Fact.QuestShootLeft, true);
    }

    public void EnemyShipFirstAttack(float attackDelay)
    {
        StartCoroutine(ShowEnemyShipSideAttackRoutine(attackDelay));
    }

    /// <summary>
    /// Shared by the first and second enemy attacks. The camera stays active while its target moves
    /// from the enemy ship at zoom 0.5 to Mel at zoom 1. The real attack, with its delay, starts
    /// only when the shield dialog closes.
    /// </summary>
    private IEnumerator ShowEnemyShipSideAttackRoutine(float attackDelay)
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(zoomTargetEnemyShip, 0.5f);
        cameraOffer.valueSetter.Active = true;

        yield return StartCoroutine(enemyShip.DemonstrativeAttack());

        cameraOffer.valueSetter.Value = new CameraOrder(melTransform, 1f);
        DialogManager.RunDialog(TURN_ON_SHIELD_DIALOG, null, null, () =>
        {
            enemyShip.Attack(attackDelay);
            cameraOffer.valueSetter.Active = false;
            LevelManager.SetFact(Fact.QuestTurnOnShield, true);
            SceneManager.vikingControl.UnlockControls(this);
        });
    }

    public void EnemyShipSecondAttack(float attackDelay)
    {
        StartCoroutine(ShowEnemyShipSideAttackRoutine(attackDelay));
    }

    public void EnemyShipThirdAttack(float attackDelay)
    {
        StartCoroutine(ShowEnemyShipBottomAttackRoutine(attackDelay));
    }

    private IEnumerator ShowEnemyShipBottomAttackRoutine(float attackDelay)
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(zoomTargetEnemyShip, 0.3f);
        cameraOffer.valueSetter.Active = true;

        // Waits for the enemy ship's demonstration coroutine to finish, then lights the engine
        // fire with its explosion and keeps it on screen for 2 s.
        yield return StartCoroutine(enemyShip.DemonstrativeAttack());
        shipFire.SetFire(true, true);
        yield return new WaitForSeconds(2f);

        LevelManager.SetFact(Fact.ShipAttackedFromBottom, true);
        cameraOffer.valueSetter.Value = new CameraOrder(melTransform, 1f);
        DialogManager.RunDialog(DROP_THE_BOMB_DIALOG, null, null, () =>
        {
            cameraOffer.valueSetter.Active = false;
            // The bomb quest is offered only if the dragon was killed earlier; otherwise controls
            // return and the attack starts without it.
            if (Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.FlowerDragon) == StoryEventName.KilledDragon)
            {
                LevelManager.SetFact(Fact.QuestDropBomb, true);
            }
            SceneManager.vikingControl.UnlockControls(this);
            enemyShip.Attack(attackDelay);
        });
    }

    public void EnemyShipCrash()
    {
        safeBoat.StartFlying();
    }

    public void DragonAttack()
    {
        // Runs only on the spared-dragon path, after the bottom attack and while no third-attack
        // fact exists. FinalBattle is set and the current attack interrupted before the cutscene
        // starts.
        if (Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.FlowerDragon) == StoryEventName.SparedDragon &&
            LevelManager.ContainsFact(Fact.ShipAttackedFromBottom) && !LevelManager.ContainsFact(Fact.ThirdShipAttack))
        {
            LevelManager.SetFact(Fact.FinalBattle, true);
            enemyShip.InterruptCurrentAttack();
            StartCoroutine(DragonAttackRoutine());
        }
    }

    private IEnumerator DragonAttackRoutine()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Value = new CameraOrder(enemyShip.transform, 0.5f);
        cameraOffer.valueSetter.Active = true;
        yield return new WaitForSeconds(1f);

        enemyShip.walker.StopWalk();
        enemyShip.DamageByDragon(true);
        yield return new WaitForSeconds(3f);

        // After the 3 s damage scene, the ship jumps straight to the crash waypoint and the walker
        // restarts from it.
        enemyShip.transform.position = enemyShipCrashWaypoint.transform.position;
        enemyShip.DamageByDragon(false);
        cameraOffer.valueSetter.Active = false;
        enemyShip.walker.StartWalk(enemyShipCrashWaypoint);

        SceneManager.vikingControl.UnlockControls(this);
    }

    /// <summary>
    /// The cutscene lasts 4.5 s: 4 s on the battlefield at zoom 0.5, then the camera is released
    /// 0.5 s before the spyglass overlay hides. Flying starts only after that.
    /// </summary>
    private IEnumerator ShowBattlefieldRoutine()
    {
        SceneManager.vikingControl.LockControlsBy(this);

        boundsSwitcher.Switch(true);
        cameraOffer.valueSetter.Value = new CameraOrder(zoomTargetBattle, 0.5f);
        cameraOffer.valueSetter.Active = true;
        spyGlassEffect.Show(cameraOffer);
        backgroundFleetAnimator.SetTrigger(START_BATTLE_TRIGGER);

        yield return new WaitForSeconds(4f);
        cameraOffer.valueSetter.Active = false;
        yield return new WaitForSeconds(0.5f);
        spyGlassEffect.Hide();

        flyController.StartFlying();
        enemyShip.StartFlying();
        ship.Fly();

        SceneManager.vikingControl.UnlockControls(this);
    }
}
