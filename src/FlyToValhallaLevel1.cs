/*
 * Level 1's Valhalla sequence. When a ghost appears, TrackGhost shows the gates only on the first
 * tracked death or a death by the Red Knight. It then lifts this object above the ghost, switches
 * to the fly-up music, detaches LevelManager's default status, fail and camera handlers, and flies
 * the ghost in two hops to the gate before starting the open animation. Animation events play
 * sounds and send the ghost toward the gates. When the animator enters a state, EndAnimation
 * either runs the Init callback or reloads the checkpoint, flies the ghost down to the viking and
 * revives it, and re-attaches the handlers.
 */
using System.Collections;
using UnityEngine;



public class FlyToValhallaLevel1 : FlyToValhallaBase
{
    protected override bool IsEndingDeath(StoryEventName deathEvent)
    {
        // Only this death counts as the story's ending death.
        return deathEvent == StoryEventName.KilledByRedKnight;
    }

    void RunAnimation()
    {
        animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);
        animator.SetBool(GLORY_ANIMATOR_BOOL, isGloryDeath);
    }

    public override bool WillShowValhalla()
    {
        // Tests the cause of the current death, since lastDeath is only updated after this check.
        // Example: the first death by any cause gives true; a second death that is not by the Red
        // Knight gives false.
        return lastDeath == StoryEventName.None || IsEndingDeath(vikingDeath.Cause);
    }

    protected override void TrackGhost(VikingGhost vikingGhost)
    {
        ghost = vikingGhost;

        if (WillShowValhalla())
        {
            Show();
            levelMusicSource.Stop();
            PlayDieMusic();
            // These handlers would show the usual status UI, reload the checkpoint on failure and
            // snap the camera during the sequence. EndAnimation adds them back.
            LevelManager.Instance.OnLevelCompletionStatusChecked -= UIManager.Instance.ShowStatusUIWithDefaultAnimation;
            LevelManager.Instance.OnLevelFinishedWithFail -= LevelManager.Instance.LoadCheckpointWithoutSceneReloading;
            LevelManager.Instance.OnCheckPointLoaded -= camera.PlaceToFollowedObject;

            // Places this object 35 units above the ghost and keeps its own z, so the gates appear
            // above where the ghost starts.
            transform.position = new Vector3(ghost.transform.position.x, ghost.transform.position.y + HEIGHT_OFFSET, transform.position.z);
            StartCoroutine(CameraFollowDelay());
            // The first hop ends by starting the gate animation; the second parents the ghost to
            // ghostPosition so it moves with the animated gates.
            ghost.FlyTo(ghostPrePosition.transform.position, () =>
            {
                RunAnimation();
                ghost.FlyTo(ghostPosition.transform.position, () =>
                {
                    ghost.transform.SetParent(ghostPosition.transform);
                });
            });
        }
        // Stored after the check so the next TrackGhost compares against this death.
        lastDeath = vikingDeath.Cause;
    }

    /// <summary>
    /// After 2 seconds, the camera switches from the viking to the ghost and eases to
    /// CAMERA_OFFSET.
    /// </summary>
    IEnumerator CameraFollowDelay()
    {
        yield return new WaitForSeconds(2);
        cameraOrderSetter.Value = new CameraOrder(ghost.transform, 1);
        camera.ChangeOffsetSmoothly(CAMERA_OFFSET, 1);
    }

    /// <summary>
    /// Plays the fly-up music, then after 2 seconds restores the level music and reloads the
    /// checkpoint.
    /// </summary>
    IEnumerator GhostFlyUp()
    {
        levelMusicSource.Stop();
        PlayDieMusic();

        yield return new WaitForSeconds(2);

        audioSource.Stop();
        levelMusicSource.Play();
        Debug.Log("FlyToValhallaLevel1.GhostFlyUp() manual call LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
   LevelManager.Instance.LoadCheckpointWithoutSceneReloading();
	}

    /// <summary>
    /// In both branches, the failure handler removed in TrackGhost is attached again at the end.
    /// </summary>
    protected override void EndAnimation()
    {
        if(closeAction != null)
        {
            closeAction();
        }
        else
        {
            PlayReviveMusic();
            LoadCheckpontWithoutRevive();
            // Restores the handlers detached in TrackGhost, except the failure handler, which is
            // added below for both branches.
            LevelManager.Instance.OnLevelCompletionStatusChecked += UIManager.Instance.ShowStatusUIWithDefaultAnimation;
            LevelManager.Instance.OnCheckPointLoaded += camera.PlaceToFollowedObject;
            viking.LieDown(true);
		    camera.ChangeOffsetSmoothly(Vector2.zero, 1);
            SendGhostToViking();
        }
        LevelManager.Instance.OnLevelFinishedWithFail += LevelManager.Instance.LoadCheckpointWithoutSceneReloading;
        Debug.Log("LevelManager.Instance.OnLevelFinishedWithFail += LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
    }

    /// <summary>
    /// Detaches the flash and Revive around the reload, so the checkpoint loads without flashing or
    /// reviving; revival happens later, when the ghost reaches the viking.
    /// </summary>
    void LoadCheckpontWithoutRevive()
    {
        var flash = Camera.main.GetComponent<FlashEffect>();
	    LevelManager.Instance.OnCheckPointStartLoad -= flash.Flash;
	    LevelManager.Instance.OnCheckPointLoaded -= vikingDeath.Revive;
		Debug.Log("FlyToValhallaLevel1.LoadCheckpontWithoutRevive() manual call LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
	    LevelManager.Instance.LoadCheckpointWithoutSceneReloading();
	    LevelManager.Instance.OnCheckPointLoaded += vikingDeath.Revive;
	    LevelManager.Instance.OnCheckPointStartLoad += flash.Flash;
    }

    void SendGhostToViking()
    {
        // Unparents the ghost so it leaves the gates; speed 15 makes the descent quick, and
        // ResetSpeed undoes it on arrival.
        ghost.transform.SetParent(null);
        var flashEffect = Camera.main.GetComponent<FlashEffect>();
        ghost.speed = 15f;
        flashEffect.FadeIn(0.5f);
        // On arrival, shows the glory text, returns the ghost to the pool, revives the viking and
        // hides the sequence.
        ghost.FlyTo(viking.transform.position, () =>
        {
            UIManager.Instance.DieText.ShowDieWithGlory();
            levelMusicSource.Play();
            PoolManager.ReturnGameObject(ghost.gameObject);
            ReviveViking();
            Hide();
            audioSource.Stop();
            ghost.ResetSpeed();
            if (flashEffect != null)
            {
                flashEffect.Flash();
            }
        }, 4);
    }

    void ReviveViking()
    {
        vikingDeath.Revive();
        // The camera goes back to the order that follows the viking.
        cameraOrderSetter.Value = cameraToViking;
    }

    /// <summary>
    /// Called by name from animation events in the gate clips.
    /// </summary>
    void PlayIconSoundAnimationEvent()
    {
        audioSource.PlayOneShot(iconSound, iconSoundVolume);
    }

    void PlayCheckSoundAnimationEvent()
    {
        audioSource.PlayOneShot(checkSound);
    }

    void PlayGatesSoundAnimationEvent()
    {
        audioSource.PlayOneShot(gates);
    }

    /// <summary>
    /// The ghost fades and drifts slowly, at speed 1.5, to the gates while the camera stops
    /// following.
    /// </summary>
    void HideGhostAnimationEvent()
    {
        ghost.Dissappear();
        ghost.speed = 1.5f;
        ghost.FlyTo(ghostGatesPosition.transform.position);
        cameraOrderSetter.Value = stopCamera;
    }

    /// <summary>
    /// Both music helpers swap the clip on the shared audioSource, so each replaces the other.
    /// </summary>
    void PlayDieMusic()
    {
        audioSource.clip = flyUpMusic;
        audioSource.Play();
    }

    void PlayReviveMusic()
    {
        audioSource.clip = flyDownMusic;
		audioSource.Play();
    }
}
