/*
 * Runs the title screen. The intro video plays once per application run and can be skipped only
 * when this is not the first load. When the video's callback runs, music starts and push
 * notifications are registered. StartGame picks the first level from saved progress, reset actions
 * go through the confirmation panel, and Escape quits.
 */
using SimpleJSON;
using RSG;
using UnityEngine;

public class TitleScreenLogic : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    public LogoScreen logo;

    public LocalizedString videoPath;

    public AudioSource music;

    public GameObject quitButton;


    public ConfirmationPanel confirmationPanel;

    /// <summary>
    /// This flag is static, so it survives reloading the title scene and the intro is not replayed.
    /// </summary>
    private static bool gameStarted = false;

    private bool canSkipIntro;

    void Awake()
    {
        canSkipIntro = !Singleton<GameDataManager>.Instance.appState.isFirstLoad;
        // The quit button is always removed, and quitting stays available through Escape.
        Destroy(quitButton);
    }

    public void StartGame()
    {
        var isTarWasComplited = Singleton<GameDataManager>.Instance.LevelCompleted(Level.Tar);

        // Continues at the Tavern once Tar is complete, otherwise starts with Tar.
        Singleton<LevelManager>.Instance.RunLevel(isTarWasComplited ? Level.Tavern : Level.Tar, null);
    }

    void Start()
    {
        if (!gameStarted)
        {
            PlayIntro();
            gameStarted = true;
        }
    }

    public void PlayIntro()
    {
        music.Stop();

        videoPlayer.PlayVideo(videoPath.GetValue(), false, canSkipIntro, () =>
       {
           music.Play();

           canSkipIntro = true;
           FindObjectOfType<APIInitializationManager>().RegisterForPushNotifications();
       }, true);
    }

    public void ResetGame()
    {
        confirmationPanel.Show(ConfirmationPanel.Type.RESET_PROGRESS, () =>
        {
            Singleton<GameDataManager>.Instance.NewGame();
        });


    }

    public void ResetAchievements()
    {
        // Achievement reset reuses the reset-progress confirmation texts.
        confirmationPanel.Show(ConfirmationPanel.Type.RESET_PROGRESS, () =>
        {
            Achievements.ResetAllAchievements();
        });
    }

    public void QuiteGame()
    {
        Application.Quit();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuiteGame();
        }
    }
}
