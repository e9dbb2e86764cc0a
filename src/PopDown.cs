/*
 * Pause menu that unfolds from the pause button. Awake keeps the restart and map buttons outside
 * the tavern, or only the exit button inside it, and freezes the animator on the folded first
 * frame. Pause toggles time, the background and the fold buttons together and plays the unfold
 * animation forwards or backwards. Reset, Map and Exit each ask for confirmation, then resume time
 * and start another level.
 */
using UnityEngine;
using DG.Tweening;

public class PopDown : MonoBehaviour {
	public GameObject background;
	public GameObject pauseButton;
	public GameObject soundButton;
	public GameObject restartButton;
	public GameObject mapButton;
    public GameObject exitButton;

    private Animator anim;

    const string UNFOLD_ANIMATOR_STATE = "unfold";

    void Awake ()
    {
        if(Singleton<LevelManager>.Instance.CurrentLevel == Level.Tavern)
        {
            Destroy(restartButton);
            Destroy(mapButton);
        }
        else
        {
            Destroy(exitButton);
        }

		anim = GetComponent<Animator> ();
		// Speed 0 holds the state at normalized time 0 until Pause sets a speed.
		anim.speed = 0;
		anim.Play (UNFOLD_ANIMATOR_STATE, 0, 0);
		
		SetFoldButtonsActive (false);
	}

	public void Pause () {

		TimeManager.PauseOrResume();
		background.SetActive (TimeManager.isPaused);
		
		SetFoldButtonsActive (TimeManager.isPaused);

		if (TimeManager.isPaused) {
			anim.speed = 4;
			anim.Play(UNFOLD_ANIMATOR_STATE, 0, 0);
		} else {
			// A negative speed plays the same unfold state backwards, folding the menu at the same
			// rate.
			anim.speed = -4;
			anim.Play(UNFOLD_ANIMATOR_STATE, 0, 0);
		}
	}


#pragma warning disable 162

	public void Reset () {
		Singleton<UIManager>.Instance.ConfirmationPanel.Show(ConfirmationPanel.Type.RESTART, () => 
		{
			TimeManager.Resume();
			Singleton<LevelManager>.Instance.RunLevel(Level.None, useTransition: true);
		});
	}
#pragma warning restore 162

	public void Map () {
		Singleton<UIManager>.Instance.ConfirmationPanel.Show(ConfirmationPanel.Type.EXIT_TO_TAVERN, () => 
		{
			TimeManager.Resume();
			Singleton<LevelManager>.Instance.RunLevel(Level.Tavern, useTransition: true);
		});
	}
	
	void SetFoldButtonsActive(bool active)
	{
		soundButton.SetActive (active);
        // The null checks cover the buttons destroyed in Awake.
        if(restartButton != null)
        {
            restartButton.SetActive(active);
        }
        if(mapButton != null)
        {
            mapButton.SetActive(active);
        }
        if(exitButton != null)
        {
            exitButton.SetActive(active);
        }
	}

	public void Settings()
	{
		Singleton<UIManager>.Instance.SettingsPanel.Show ();
	}

    public void Exit()
    {
        Singleton<UIManager>.Instance.ConfirmationPanel.Show(ConfirmationPanel.Type.EXIT_TO_MENU, () =>
        {
            TimeManager.Resume();
            Singleton<LevelManager>.Instance.RunLevel(Level.TitleScreen, useTransition: true);
        });
    }
}
