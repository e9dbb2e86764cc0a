/*
 * Sets up each scene and handles global buttons. Awake turns on promise tracking, calls
 * DRADERORandom.SetRandom and notifies the SceneManager class. Start sets up input and the
 * starting quest only in gameplay scenes and clears touch gestures elsewhere. Each frame it
 * handles the reset and skip buttons, and static helpers log pending promises, running animations
 * and session data.
 */
using System.ComponentModel;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using RSG;

public class GameAgent : MonoBehaviour 
{
	void Awake()
	{
        Promise.EnablePromiseTracking = true;

        DRADERORandom.SetRandom();
        SceneManager.OnSceneLoaded();
	}

    private void Start()
    {
        // Named in full to get Unity's active scene rather than the SceneManager class used in
        // Awake.
        var sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        // The editor level is matched through GetStringValue, the others by enum name.
        if (sceneName != Level.TitleScreen.ToString() &&
            sceneName != Level.Map.ToString() &&
            sceneName != Level.Editor.GetStringValue())
        {
            Singleton<InputManager>.Instance.Initialize(Singleton<GameDataManager>.Instance.GetSelectedInputStrategy());

            // The tavern gets input but no start quest.
            if (sceneName != Level.Tavern.ToString())
                Singleton<QuestManager>.Instance.AddStartQuestOnLevelStart();
        }
        else
        {
            TouchKit.removeAllGestureRecognizers();
        }
    }

    private void OnCheckPointStartLoad1()
    {
        Debug.LogFormat("OnCheckPointStartLoad1");
    }

    private void OnCheckPointStartLoad2()
    {
        throw new System.Exception();
    }

    private void OnCheckPointStartLoad3()
    {
        Debug.LogFormat("OnCheckPointStartLoad3");
    }

	/// <summary>
	/// Public static debug helpers that log state to the console.
	/// </summary>
	public static void PrintPendingPromises()
	{
	    Debug.Log("Pending promises: " + Promise.pendingPromises.ExtToString<IPromiseInfo>());
	}

    public static void PrintRunningAnimations()
    {
        Debug.Log("Running animations: " + BasicAnimation.running.ExtToString<BasicAnimation>());
    }

    public static void PrintSessionData()
    {
        Debug.LogFormat("session.constant.triggers = " + Singleton<LevelManager>.Instance.levelSession.constant.triggers);
        Debug.LogFormat("session.constant.declaredTriggers = " + Singleton<LevelManager>.Instance.levelSession.constant.declaredTriggers);
        Debug.LogFormat("gameState.levelSessionDeclaredTriggers = " + Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers);
        Debug.LogFormat("gameState.levelSessionTriggers = " + Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers);
        Debug.LogFormat("gameState.triggers = " + Singleton<GameDataManager>.Instance.gameState.triggers);
        Debug.LogFormat("gameState.storyEventsOpened = " + Singleton<GameDataManager>.Instance.gameState.storyEventsOpened);
        Debug.LogFormat("session.facts = " + Singleton<LevelManager>.Instance.levelSession.Facts.ExtToString());
        Debug.LogFormat("gameState.facts = " + Singleton<GameDataManager>.Instance.gameState.facts.ExtToString());
    }


    void Update()
    {
        if (Input.GetButtonDown("Reset"))
        {
            // Progress is reset only after the player confirms the panel.
            Singleton<UIManager>.Instance.ConfirmationPanel.Show(ConfirmationPanel.Type.RESET_PROGRESS, () =>
            {
                Singleton<GameDataManager>.Instance.NewGame();
            });
		}

		if (Input.GetButtonDown ("Menu/Skip")) {
			var videoPlayer = FindObjectOfType<VideoPlayer> ();
			// Skip goes to a playing video first; when none is playing, it pauses through PopDown.
			if (videoPlayer != null && videoPlayer.IsPlaying ()) {
				videoPlayer.Skip ();
			} else {
                FindObjectOfType<PopDown>().Pause();
            }
        }
    }

	public void GoToMap(){
		Singleton<LevelManager>.Instance.RunLevel (Level.Map);
	}

    /// <summary>
    /// Inspector context-menu entry that logs the system language.
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        Debug.LogFormat("System language: \"{0}\"", Application.systemLanguage);
    }
}
