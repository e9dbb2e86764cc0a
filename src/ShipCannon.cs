/*
 * Implements a cannon that must be fixed and loaded with a shell from the inventory before it
 * fires once. Fix and LoadBullet set those flags, ActivateInternal fires through ShowActivity when
 * both hold, and Predict reports the same outcome without side effects. A shot flies the shell to
 * the target, sets the configured fact and saves a checkpoint named after the GameObject. All
 * three flags are saved and restored.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShipCannon : ActivatableObject
{
    public Transform target;
    public Fact factOnShot;

    [SerializeField]
    private bool isFixed;
    [SerializeField]
    private GameObject cannonShell;
    [SerializeField]
    private Transform shellPos;
    [SerializeField]
    private bool isUsed;
    [SerializeField]
    private AnimationCurve shellSpeedCurve;
    [SerializeField]
    private CameraOffer camOffer;
    [SerializeField]
    private CannonShotExplosion shotEffect;
    
    /// <summary>
    /// Not serialized, unlike isFixed and isUsed, so it starts false and is set only by LoadBullet
    /// or a loaded state.
    /// </summary>
    private bool bulletIsLoaded;

    private const float SHELL_SPEED = 0.5f;

    [Serializable]
    class State : ScriptState
    {
        public bool isFixed;
        public bool isUsed;
        public bool bulletIsLoaded;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            this.bulletIsLoaded = state.bulletIsLoaded;
            this.isFixed = state.isFixed;
            this.isUsed = state.isUsed;
        }
    }

    public override ScriptState SaveToState()
    {
        return new State { bulletIsLoaded = this.bulletIsLoaded, isUsed = this.isUsed, isFixed = this.isFixed};
    }

    protected override ActivationResult ActivateInternal()
    {
        // Fixed, unused and loaded gives Successful and fires. Fixed, unused and unloaded with a
        // shell in the inventory gives PartialSuccess. Every other case, including a used cannon,
        // gives Dialog.
        if (isFixed && !isUsed)
        {
            if (isFixed && bulletIsLoaded)
            {
                StartCoroutine(ShowActivity(() =>
                {
                    Shoot();
                }, null, ItemName.CANNON_SHELL));

                return ActivationResult.Successful;
            }
            else if (!bulletIsLoaded && SceneManager.inventory.Contains(ItemName.CANNON_SHELL))
            {
                return ActivationResult.PartialSuccess;
            }
            else
            {
                return ActivationResult.Dialog;
            }
        }

        return ActivationResult.Dialog;
    }

    public override ActivationResult Predict()
    {
        if (!isUsed && isFixed)
        {
            if (isFixed && bulletIsLoaded)
            {
                return ActivationResult.Successful;
            }
            else if (!bulletIsLoaded && SceneManager.inventory.Contains(ItemName.CANNON_SHELL))
            {
                return ActivationResult.PartialSuccess;
            }
            else
            {
                return ActivationResult.Dialog;
            }
        }

        return ActivationResult.Dialog;
    }

    [ContextMenu("Shoot")]
    public void Shoot()
    {
        StartCoroutine(ShotRoutine());
    }

    private IEnumerator ShotRoutine()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cannonShell.SetActive(true);
        // The flags change before any wait, so a save taken during the shot already records the
        // cannon as used and empty.
        bulletIsLoaded = false;
        isUsed = true;

        camOffer.valueSetter.Active = true;
        yield return new WaitForSeconds(1.5f);
        shotEffect.PlayEffect();

        // Progress grows by half the frame time, so the flight lasts about 2 s; position and scale
        // both follow the same curve value between shellPos and target.
        float progress = 0;
        while (progress <= 1)
        {
            cannonShell.transform.position = Vector3.Lerp(shellPos.position, target.position, shellSpeedCurve.Evaluate(progress));
            cannonShell.transform.localScale = Vector3.Lerp(shellPos.localScale, target.localScale, shellSpeedCurve.Evaluate(progress));
            progress += Time.deltaTime * SHELL_SPEED;

            yield return new WaitForEndOfFrame();
        }

        cannonShell.SetActive(false); 

        LevelManager.SetFact(factOnShot, true);

        yield return new WaitForSeconds(2f);
        camOffer.valueSetter.Active = false;
        SceneManager.vikingControl.UnlockControls(this);
        // The checkpoint is taken only after controls unlock, at the end of a shot that lasts
        // about 5.5 s.
        Singleton<LevelManager>.Instance.OnCheckPoint(gameObject.name);
    }

    [ContextMenu("Fix")]
    public void Fix()
    {
        isFixed = true;
        LevelManager.SetFact(Fact.ShipCannonFixed, true);
        QuestManager.CompleteQuestWithName(QuestName.FixCannon);
    }

    [ContextMenu("LoadBullet")]
    public void LoadBullet()
    {
        // Takes one shell from the inventory; ActivateInternal returns PartialSuccess when the
        // player holds a shell and the cannon is empty.
        SceneManager.inventory.Spend(ItemName.CANNON_SHELL);
        bulletIsLoaded = true;
    }

    [ContextMenu("Unuse")]
    private void Unuse()
    {
        isUsed = false;
    }
}
