/*
 * Shows three HUD icons, for weapon, enemy and death, each with a done or undone checkmark.
 * ShowForTime stores the flags and the end callback, sets the checkmark sprites, activates the
 * panel and starts a coroutine. That coroutine shows the icons, waits AUTO_HIDE_DELAY (3 s), fades
 * them out, waits 1 s more, then calls the callback and deactivates the panel. The open animation
 * type chooses which checkmark animates in and the order of the icons.
 */
using System;
using System.Collections;
using UnityEngine;

public class StatusPanel : MonoBehaviour
{
    /// <summary>
    /// Chooses which icon's checkmark animates; DEFAULT animates none.
    /// </summary>
    public enum OpenAnimationType
    {
        DEFAULT,
        WEAPON_ONLY,
        OPPONENT_ONLY,
        DEATH_ONLY
    }

    private const float AUTO_HIDE_DELAY = 3f;

    public StatusPanelIcon weaponIcon;
    public StatusPanelIcon enemyIcon;
    public StatusPanelIcon deathIcon;

    public Sprite doneSprite;
    public Sprite undoneSprite;

    private Action closeAction;
    private bool enabledWeapon;
    private bool enableEnemy;
    private bool enableDeath;
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip iconsSound;
	[SerializeField] [Header("Sounds")] private float volume = 1;
	private OpenAnimationType openAnimationType;

    private void Start()
    {
        UpdateEnemyIcon();
    }

    public void ShowForTimeWithDefaultAnimation(bool enableWeapon, bool enableEnemy, bool enableDeath, Action endAction)
    {
        ShowForTime(enableWeapon, enableEnemy, enableDeath, endAction, OpenAnimationType.DEFAULT);
    }

    public void ShowForTime(bool enableWeapon, bool enableEnemy, bool enableDeath, Action endAction, OpenAnimationType openAnimType = OpenAnimationType.DEFAULT)
	{
	    // Stops a pending hide from an earlier call, so showing again before 3 s restarts the
	    // timer instead of being closed by the old routine.
	    StopAllCoroutines();
		enabledWeapon = enableWeapon;
		this.enableEnemy = enableEnemy;
		this.enableDeath = enableDeath;
		closeAction = endAction;
		openAnimationType = openAnimType;

		weaponIcon.SetCheckmarkSprite(enableWeapon ? doneSprite : undoneSprite);
		enemyIcon.SetCheckmarkSprite(enableEnemy ? doneSprite : undoneSprite);
		deathIcon.SetCheckmarkSprite(enableDeath ? doneSprite : undoneSprite);
		gameObject.SetActive(true);

        StartCoroutine(ShowAndHideRoutine(AUTO_HIDE_DELAY));
	}

    private void Show()
    {
		Debug.Log("SHOW STATUS PANEL: " + openAnimationType);
        gameObject.SetActive(true);
        
        // Uses the selected inventory item's icon when it is a weapon, and otherwise the level's
        // default weapon.
        if (SceneManager.inventory.SelectedItem != null && SceneManager.inventory.SelectedItem.itemType.isWeapon)
		{
	        weaponIcon.SetIconSprite(SceneManager.inventory.SelectedItem.itemType.weaponIcon);
        }
        else
        {
	        weaponIcon.SetIconSprite(LevelManager.Instance.levelModel.defaultWeapon.weaponIcon);
        }

        audioSource.PlayOneShot(iconsSound, volume);

		// Each SetAsLastSibling moves an object to the end, so the final order follows the calls:
		// death, weapon, enemy here, and weapon, enemy, death otherwise.
		if (openAnimationType == OpenAnimationType.DEATH_ONLY)
		{
			deathIcon.transform.SetAsLastSibling();
			weaponIcon.transform.SetAsLastSibling();
			enemyIcon.transform.SetAsLastSibling();
		}
		else
		{
			weaponIcon.transform.SetAsLastSibling();
			enemyIcon.transform.SetAsLastSibling();
			deathIcon.transform.SetAsLastSibling();
		}

		// OPPONENT_ONLY and WEAPON_ONLY animate that icon's checkmark and show the others only if
		// earned, without animation. DEATH_ONLY shows every checkmark and animates unearned ones
		// with the extra delay. Example: with the enemy not found, its undone mark pops in at 1.25
		// + 0.75 = 2 s. The default case shows all checkmarks at once.
		switch (openAnimationType)
		{
			case OpenAnimationType.OPPONENT_ONLY:
				enemyIcon.Show(true, true);
				weaponIcon.Show(enabledWeapon, false);
				deathIcon.Show(enableDeath, false);
				break;
			
			case OpenAnimationType.WEAPON_ONLY:
				weaponIcon.Show(true, true);
				enemyIcon.Show(enableEnemy, false);
				deathIcon.Show(enableDeath, false);
				break;
			
			case OpenAnimationType.DEATH_ONLY:
				deathIcon.Show(true, true);
				enemyIcon.Show(true, !enableEnemy, !enableEnemy);
				weaponIcon.Show(true, !enabledWeapon, !enabledWeapon);
				break;
			
			default:
				enemyIcon.Show(true, false);
				weaponIcon.Show(true, false);
				deathIcon.Show(true, false);
				break;
		}

    }

    private void Hide()
    {
        StartCoroutine(HideRoutine());
    }

    private IEnumerator HideRoutine()
    {
        weaponIcon.Hide();
        enemyIcon.Hide();
        deathIcon.Hide();

        // The 1 s wait lets the 0.25 s icon fades finish before the callback runs and the object
        // deactivates.
        yield return new WaitForSeconds(1f);
        if (closeAction != null)
        {
            closeAction();
        }
        gameObject.SetActive(false);
    }

    private IEnumerator ShowAndHideRoutine(float timer)
    {
        Show();
        yield return new WaitForSeconds(timer);
        Hide();
    }

    private void UpdateEnemyIcon()
    {
        var enemyName = FindObjectOfType<EnemyName>();
        // The icon is loaded by the name of an EnemyName object found in the scene, falling back
        // to the level model's enemyName.
        enemyIcon.SetIconSprite(Resources.Load<Sprite>("UI/EnemyIcons/" + (enemyName == null ? LevelManager.Instance.levelModel.enemyName : enemyName.name )));
        Debug.Log("UpdateEnemyIcon ");
    }
}
