/*
 * Settings panel bound to the app state. Awake copies the volumes, mute flags and current locale
 * into the controls, then wires each control to update the audio manager and the same appState
 * fields in memory. Hide persists that state through SaveAppState. Show and Hide only toggle the
 * object, and OnDestroy strips the listeners.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : UIPanel
{
    public Button titleButton;
    public Button restoreButton;
    public Button achievementsButton;
    public Button rateButton;

    public Toggle musicToggle;
    public Toggle soundsToggle;
    public Slider musicVolumeSlider;
    public Slider soundsVolumeSlider;

    public LanguageDropdown languageDropdown;

    public Text version;

    public const string VERSION_TEXT = "Version {0}";

    private void Awake()
	{
        // Controls are filled before any listener is added, so setting these values does not echo
        // back into AudioManager or appState.
        musicVolumeSlider.value = Singleton<GameDataManager>.Instance.appState.musicVolume;
        soundsVolumeSlider.value = Singleton<GameDataManager>.Instance.appState.soundsVolume;

        Slider musicSlider = musicVolumeSlider;
        // One assignment sets both: a muted channel shows an unticked toggle and a locked slider.
        musicToggle.isOn = musicSlider.interactable = !Singleton<GameDataManager>.Instance.appState.isMusicMuted;

        Slider soundsSlider = soundsVolumeSlider;
        soundsToggle.isOn = soundsSlider.interactable = !Singleton<GameDataManager>.Instance.appState.isSoundsMuted;

        // Selects the dropdown entry whose locale key equals the current locale; with no match,
        // the dropdown keeps its existing value.
        for (int i = 0; i < languageDropdown.localeKeys.Length; i++)
        {
            if(languageDropdown.localeKeys[i] == LocalizationManager.Locale())
            {
                languageDropdown.value = i;
                break;
            }
        }

        restoreButton.gameObject.SetActive(false);
        achievementsButton.onClick.AddListener(() => Achievements.ShowAchievements());
        rateButton.onClick.AddListener(ApplicationController.RateApp);
        musicToggle.onValueChanged.AddListener(
            (bool enable) => 
            {
                Singleton<AudioManager>.Instance.MuteMusicVolume(!enable);
                Singleton<GameDataManager>.Instance.appState.isMusicMuted = !enable;
                musicVolumeSlider.interactable = enable;
            });
        // One toggle mutes both sounds and voice, but only isSoundsMuted is stored.
        soundsToggle.onValueChanged.AddListener(
            (bool enable) =>
            {
                Singleton<AudioManager>.Instance.MuteSoundsVolume(!enable);
                Singleton<AudioManager>.Instance.MuteVoiceVolume(!enable);
                Singleton<GameDataManager>.Instance.appState.isSoundsMuted = !enable;
                soundsVolumeSlider.interactable = enable;
            });
        languageDropdown.onValueChanged.AddListener(
            (int i) =>
            {
                // The dropdown index maps straight into localeKeys, and a full localization reload
                // follows the locale change.
                LocalizationManager.ChangeLocale(languageDropdown.localeKeys[i]);
                LocalizationManager.ReloadLocalization();
            }
        );
        titleButton.onClick.AddListener(
            () => 
            {
                Singleton<UIManager>.Instance.TitlesPanel.Show(returnLevelMusicAfter: false).Done();
            });
        musicVolumeSlider.onValueChanged.AddListener(
            (float volume) =>
            {
                Singleton<AudioManager>.Instance.SetMusicVolume(volume);
                Singleton<GameDataManager>.Instance.appState.musicVolume = volume;
            });
        // Likewise one slider sets both sound and voice volume, stored as soundsVolume.
        soundsVolumeSlider.onValueChanged.AddListener(
            (float volume) =>
            {
                Singleton<AudioManager>.Instance.SetSoundsVolume(volume);
                Singleton<AudioManager>.Instance.SetVoiceVolume(volume);
                Singleton<GameDataManager>.Instance.appState.soundsVolume = volume;
            });

        version.text = string.Format(VERSION_TEXT, AppSettings.AppVersion);
	}

    /// <summary>
    /// The listeners change appState only in memory; it is saved here.
    /// </summary>
    public override void Hide()
    {
        gameObject.SetActive(false);
        Singleton<GameDataManager>.Instance.SaveAppState();
    }

	public override void Show()
	{
		gameObject.SetActive(true);
	}

	protected void OnDestroy()
	{
        // Each reference is checked, since a control may already be gone when this panel is
        // destroyed.
        if (restoreButton != null)
        {
            restoreButton.onClick.RemoveAllListeners();
        }
        if (rateButton != null)
        {
            rateButton.onClick.RemoveAllListeners();
        }
        if (titleButton != null)
        {
            titleButton.onClick.RemoveAllListeners();
        }
        if (musicVolumeSlider != null)
        {
            musicVolumeSlider.onValueChanged.RemoveAllListeners();
        }
        if (soundsVolumeSlider != null)
        {
            soundsVolumeSlider.onValueChanged.RemoveAllListeners();
        }
        if (languageDropdown != null)
        {
            languageDropdown.onValueChanged.RemoveAllListeners();
        }
        if (musicToggle != null)
        {
            musicToggle.onValueChanged.RemoveAllListeners();
        }
        if (soundsToggle != null)
        {
            soundsToggle.onValueChanged.RemoveAllListeners();
        }
        if (achievementsButton != null)
        {
            achievementsButton.onClick.RemoveAllListeners();
        }
	}
}
