/*
 * Checks the pause menu, settings, language, audio, credits, rate-us and feedback in a level
 * reached by clicking Start on the title, as a player would. Clicks go through Program.Command, so
 * buttons are found by name in the live scene, and Mixer reads exposed mixer parameters to check
 * volume changes. Saved reads app.dat from disk, which shows when settings are written; starting
 * again with Application.persistentDataPath boots on the files the last run left. Localization
 * tests edit the loaded tables and set them to null in finally blocks, so the next test loads them
 * again.
 */
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Settings, language, audio, credits, rate-us, feedback and the pause menu, in a level reached from the start.
public class SettingsTests
{
    /// <summary>
    /// A condition the test turns on and off by hand.
    /// </summary>
    class Switch : Condition { public bool on; public override bool Satisfied() { return on; } }

    /// <summary>
    /// With a data folder, the start reads the files already in it; without one, it starts fresh.
    /// Five seconds let the level load.
    /// </summary>
    static UIManager ToLevel(string data = null)
    {
        Play.Start(data);
        Program.Command("click Start");
        Play.Seconds(5);
        return Singleton<UIManager>.Instance;
    }

    static void Click(params string[] names) { foreach (var name in names) Program.Command("click " + name); }

    /// <summary>
    /// Returns the exposed mixer parameter's current value in decibels.
    /// </summary>
    static float Mixer(string name) { AudioManager.Instance.audioMixer.GetFloat(name, out var v); return v; }

    static AppSettings Saved() { return FileManager.LoadFromFile<AppSettings>("app.dat"); }

    [Fact]
    public void PauseMenuPausesAndResumes()
    {
        var menu = ToLevel().MenuPanel;
        Assert.False(menu.background.activeSelf);
        // Pausing sets the time scale to 0 and shows the menu background with the sound and
        // restart buttons; pausing again sets it back to 1 and hides them.
        Click("pauseButton");
        Assert.True(TimeManager.isPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(menu.background.activeSelf && menu.soundButton.activeSelf && menu.restartButton.activeSelf);
        Click("pauseButton");
        Assert.False(TimeManager.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.background.activeSelf || menu.soundButton.activeSelf);
    }

    [Fact]
    public void RestartAsksFirstThenReloadsTheLevelUnpaused()
    {
        var ui = ToLevel();
        // Answering No leaves the game paused and loads nothing.
        Click("pauseButton", "restartButton", "No");
        Play.Seconds(1);
        Assert.True(TimeManager.isPaused);
        Click("restartButton");
        Assert.Equal("Restart story", ui.ConfirmationPanel.header.GetComponent<Text>().text);
        Click("Yes");
        Assert.False(TimeManager.isPaused);
        Play.Seconds(5);
        // Level1 is loaded twice: once from the title and once by the confirmed restart.
        Assert.Equal(2, Play.Log.FindAll(l => l == "Scene loaded: Level1").Count);
    }

    [Fact]
    public void BackToTheTavernThenExitToTheTitle()
    {
        var menu = ToLevel().MenuPanel;
        // Unity compares destroyed objects equal to null, so a button the menu removed in this
        // scene tests null here.
        Assert.True(menu.exitButton == null);
        Click("pauseButton", "mapButton");
        Assert.Equal("Back to the tavern", Singleton<UIManager>.Instance.ConfirmationPanel.header.GetComponent<Text>().text);
        Program.Command("click Yes");
        Play.Seconds(5);
        Assert.Equal("Tavern", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        menu = Singleton<UIManager>.Instance.MenuPanel;
        Assert.True(menu.restartButton == null && menu.mapButton == null && menu.exitButton != null);
        Click("pauseButton", "exitButton");
        Assert.Equal("Main menu", Singleton<UIManager>.Instance.ConfirmationPanel.header.GetComponent<Text>().text);
        Program.Command("click Yes");
        Play.Seconds(5);
        Assert.Equal("TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MapButtonHiddenInTarUntilKilledByRedKnight()
    {
        var menu = ToLevel().MenuPanel;
        // The component is added at runtime; with KilledByRedKnight closed, pausing in Tar removes
        // the map button.
        menu.mapButton.AddComponent<HideMapButtonOnFirstLevel>();
        Click("pauseButton");
        Play.Seconds(0.1f);
        Assert.True(menu.mapButton == null);
        Click("pauseButton");
        Singleton<GameDataManager>.Instance.OpenStoryEvent(StoryEventName.KilledByRedKnight);
        // Once the event is open, the level runs again and a new menu is built, and this time the
        // button is kept.
        Singleton<LevelManager>.Instance.RunLevel();
        Play.Seconds(5);
        menu = Singleton<UIManager>.Instance.MenuPanel;
        menu.mapButton.AddComponent<HideMapButtonOnFirstLevel>();
        Click("pauseButton");
        Play.Seconds(0.1f);
        Assert.True(menu.mapButton != null);
        Click("pauseButton");
    }

    [Fact]
    public void SettingsChangeTheMixerAndAreSavedOnCloseThenReadOnTheNextStart()
    {
        var ui = ToLevel();
        Assert.False(ui.SettingsPanel.gameObject.activeSelf);
        Click("pauseButton", "settingsButton");
        var settings = ui.SettingsPanel;
        settings.musicVolumeSlider.value = 0.5f;
        settings.soundsToggle.isOn = false;
        // Music volume is set in decibels as 20 times the natural log of the slider value: 0.5
        // gives about -13.86. Turning sounds off sets both sound groups to -144.
        Assert.Equal(20f * Mathf.Log(0.5f), Mixer("MusicVolume"), 3);
        Assert.Equal(-144f, Mixer("MasterSoundsVolume"));
        Assert.Equal(-144f, Mixer("VoicesVolume"));
        Assert.False(settings.soundsVolumeSlider.interactable);
        // Changes reach app.dat only when the panel closes.
        Assert.False(Saved().isSoundsMuted);
        Click("settingsPanel/closeButton");
        Assert.False(settings.gameObject.activeSelf);
        Assert.True(Saved().isSoundsMuted);
        Assert.Equal(0.5f, Saved().musicVolume);
        settings = ToLevel(Application.persistentDataPath).SettingsPanel;
        Click("pauseButton", "settingsButton");
        Assert.Equal(0.5f, settings.musicVolumeSlider.value);
        Assert.False(settings.soundsToggle.isOn);
        Assert.Equal(20f * Mathf.Log(0.5f), Mixer("MusicVolume"), 3);
        Assert.Equal(-144f, Mixer("MasterSoundsVolume"));
    }

    [Fact]
    public void LanguageSwitcherStoresTheLocaleAndRefreshesTexts()
    {
        var ui = ToLevel();
        // Tables are loaded again so the edit below starts from the full set; the finally block
        // drops them so the edit does not carry into other tests.
        LocalizationManager.ReloadLocalization();
        try
        {
            LocalizationManager.localizations["ru"]["ui/RESTART_STORY_HEADER"] = "Перезапуск";
            Click("pauseButton", "restartButton");
            // Before the switch, the header still shows English.
            Assert.Equal("Restart story", ui.ConfirmationPanel.header.GetComponent<Text>().text);
            var go = new GameObject("ru", typeof(Toggle));
            // The switcher sits on a toggle named ru, and clicking it saves the locale and
            // refreshes the open header.
            go.AddComponent<LanguageSwitcher>().locale = "ru";
            Play.Seconds(0.1f);
            Program.Command("click ru");
            Assert.Equal("ru", Saved().language);
            Assert.Equal("Перезапуск", ui.ConfirmationPanel.header.GetComponent<Text>().text);
            object voice = new LocalizedString();
            // The private fields are filled through Scenes.Set; with Russian now chosen, GetValue
            // returns the Russian pair.
            Scenes.Set(voice, "defaultValue", "Movies/Intro");
            Scenes.Set(voice, "localizations", new[] { new LocaleStringPair { localeKey = LocalizationLanguage.RUSSIAN, value = "Movies/IntroRu" } });
            Assert.Equal("Movies/IntroRu", ((LocalizedString)voice).GetValue());
        }
        finally { LocalizationManager.localizations = null; }
    }

    [Fact]
    public void MissingKeyFallsBackToEnglishThenEmpty()
    {
        Play.Start();
        LocalizationManager.ReloadLocalization();
        try
        {
            // A key missing from the Russian table falls back to English; a key missing everywhere
            // gives an empty string and logs it.
            LocalizationManager.localizations["ru"].Remove("ui/STORY_TELL");
            Assert.Equal("Tell this story?", LocalizationManager.Localized("ui/STORY_TELL", "ru"));
            Assert.Equal("", LocalizationManager.Localized("ui/NO_SUCH_KEY", "ru"));
            // A locale with no table, such as one stored by another build, reads English.
            Assert.Equal("Tell this story?", LocalizationManager.Localized("ui/STORY_TELL", "de"));
            Assert.True(Play.Logged("No localization: ui/NO_SUCH_KEY"));
        }
        finally { LocalizationManager.localizations = null; }
    }

    [Fact]
    public void SettingsDropdownChangesTheLanguage()
    {
        var settings = ToLevel().SettingsPanel;
        Click("pauseButton", "settingsButton");
        // Dropdown index 1 is Russian; it takes effect at once and is saved when the panel closes.
        settings.languageDropdown.value = 1;
        Assert.Equal("ru", LocalizationManager.Locale());
        Click("settingsPanel/closeButton");
        Assert.Equal("ru", Saved().language);
        settings = ToLevel(Application.persistentDataPath).SettingsPanel;
        Click("pauseButton", "settingsButton");
        Assert.Equal(1, settings.languageDropdown.value);
    }

    [Fact]
    public void CreditsPlayTheirMusicScrollAndCloseOnClickAfterTheFade()
    {
        var ui = ToLevel();
        var camera = GameObject.Find("GameCamera").GetComponent<AudioSource>();
        // The credits panel is given a clip here, so the music check below has something to find.
        ui.TitlesPanel.clip = new AudioClip();
        Assert.False(ui.TitlesPanel.gameObject.activeSelf);
        Click("pauseButton", "settingsButton", "titleButton");
        Assert.True(ui.TitlesPanel.gameObject.activeSelf);
        // A click right after opening leaves the credits up; after three seconds the clip plays on
        // the camera and the panel has scrolled up.
        Program.Command("click titlesPanel");
        Assert.True(ui.TitlesPanel.gameObject.activeSelf);
        Play.Seconds(3);
        Assert.Same(ui.TitlesPanel.clip, camera.clip);
        Assert.True(ui.TitlesPanel.movingPanel.anchoredPosition.y > 0);
        // A later click closes the credits; three seconds on, the camera's clip is no longer the
        // credits clip and it is stopped.
        Program.Command("click titlesPanel");
        Assert.False(ui.TitlesPanel.gameObject.activeSelf);
        Play.Seconds(3);
        Assert.NotSame(ui.TitlesPanel.clip, camera.clip);
        Assert.False(camera.isPlaying);
    }

    [Fact]
    public void RateOpensTheStorePageFromSettingsAndTheRateUsPanel()
    {
        var ui = ToLevel();
        Click("pauseButton", "settingsButton", "settingsPanel/rateButton");
        // The settings rate button and the rate-us button open the same store page.
        Assert.True(Play.Logged("[engine] OpenURL: https://example.com/rate-app"));
        Play.Log.Clear();
        // The panel locks the viking's controls, so a viking control is created for it to lock.
        SceneManager.vikingControl = Scenes.Make<VikingControl>("Viking", typeof(Animator));
        ui.RateUsPanel.Show();
        Assert.True(SceneManager.vikingControl.IsLocked);
        Click("rateUsPanel/rateButton");
        Assert.True(Play.Logged("[engine] OpenURL: https://example.com/rate-app"));
        var animator = ui.RateUsPanel.transform.Find("animator").GetComponent<Animator>();
        // The animator's part: the Closing state ends.
        animator.GetBehaviour<AnimatorStateListener>().OnStateExit(animator, new AnimatorStateInfo { shortNameHash = Animator.StringToHash("Closing") }, 0);
        Assert.False(SceneManager.vikingControl.IsLocked);
    }

    [Fact]
    public void MasterMuteFollowsTheSoundButtonAndIsKeptInAppDat()
    {
        var menu = ToLevel().MenuPanel;
        var icon = menu.soundButton.GetComponent<LevelMenuSoundButton>();
        Click("pauseButton", "soundButton");
        // Muting swaps in the muted sprite, sets MasterVolume to -144 and writes the flag to
        // app.dat at once; a restart reads it back and mutes again.
        Assert.Same(icon.whenMuted, menu.soundButton.GetComponent<Image>().sprite);
        Assert.Equal(-144f, Mixer("MasterVolume"));
        Assert.True(Saved().isMasterMuted);
        Click("pauseButton");
        Play.Start(Application.persistentDataPath);
        Assert.True(Singleton<GameDataManager>.Instance.appState.isMasterMuted);
        Assert.Equal(-144f, Mixer("MasterVolume"));
    }

    [Fact]
    public void MusicChangeFadesOutSwapsAtSilenceAndFadesIn()
    {
        ToLevel();
        var music = GameObject.Find("GameCamera").GetComponent<AudioSource>();
        // Volume is set before OnSceneLoaded so the manager reads 0.8 as the source's starting
        // level.
        music.volume = 0.8f;
        AudioManager.Instance.OnSceneLoaded();
        var next = new AudioClip();
        AudioManager.Instance.ChangeMusic(next, 0.5f);
        // Half a second in, the old clip is fading and not yet swapped; by 1.1 seconds the new
        // clip is on, and by 2.2 seconds it is playing at 0.5.
        Play.Seconds(0.5f);
        Assert.InRange(music.volume, 0.3f, 0.5f);
        Assert.NotSame(next, music.clip);
        Play.Seconds(0.6f);
        Assert.Same(next, music.clip);
        Play.Seconds(1.1f);
        Assert.Equal(0.5f, music.volume, 3);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void MuteSilencesItsSourceOnlyWhileEveryConditionHolds()
    {
        ToLevel();
        var source = new GameObject("Source", typeof(AudioSource));
        var mute = new GameObject("Mute");
        // The Mute object stays inactive until its condition child is in place, so it sees the
        // condition when it wakes.
        mute.SetActive(false);
        mute.transform.SetParent(source.transform);
        mute.AddComponent<Mute>();
        var condition = new GameObject("Condition").AddComponent<Switch>();
        condition.transform.SetParent(mute.transform);
        mute.SetActive(true);
        Play.Seconds(0.1f);
        Assert.False(source.GetComponent<AudioSource>().mute);
        condition.on = true;
        Play.Seconds(0.1f);
        // The source is muted only after the single condition turns true.
        Assert.True(source.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void FeedbackOpensItsPageAndHidesDuringLockingDialogs()
    {
        ToLevel();
        var go = GameObject.Find("feedbackButton");
        var button = go.GetComponent<Button>();
        Click("feedbackButton");
        Assert.True(Play.Logged("[engine] OpenURL: mailto:feedback@example.com"));
        // A current dialog that locks controls hides the feedback button's image and switches off
        // its button; the finally block clears it for later tests.
        Play.SetStatic(typeof(DialogManager), "currentDialog", JSON.Parse("{\"lockControls\":\"true\"}"));
        try
        {
            Play.Seconds(0.1f);
            Assert.False(go.GetComponent<Image>().enabled || button.enabled);
        }
        finally { Play.SetStatic(typeof(DialogManager), "currentDialog", null); }
    }
}
