/*
 * Runs the screen shown while the next level loads, picking one of two looks from the same text
 * lookup. GetText finds the first loading text for the level whose trigger conditions match the
 * game state. With no text, OnStartLoadingNewLevel shows the logo screen and allows proceeding at
 * once; otherwise OnLevelTransitionDone fades in the Archie screen with text, background, avatars
 * and a voice line. UpdateProgress receives load progress, and a tap through ProceedToNextLevel
 * counts only once progress reaches 0.9 and the voice is silent; Update then publishes the tap
 * through proceedToNextLevel.
 */
using I2.Loc;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class LoadingScreen : MonoBehaviour
{
    /// <summary>
    /// Filled with the level and Extensions.AspectRatio, so each level needs a background sprite
    /// under Resources for each aspect ratio string.
    /// </summary>
    private const string BACKGROUND = "UI/LoadingScreen/Level Backgrounds/{0} {1}";
    private const string DIALOG_KEY = "loadingScreenText";
    private const string AVATARS_KEY = "storyEventAvatars";
    private const string TRIGGERS = "triggers";
    private const string DECLARED_TRIGGERS = "declaredTriggers";
    private const string TEXT = "text";

    /// <summary>
    /// Continue signal: the logo screen sets it at once, but for the Archie screen it is set only
    /// in Update, after a tap has set planProceedToNextLevel.
    /// </summary>
    public bool proceedToNextLevel;
    private bool planProceedToNextLevel;

    public GameObject valhallaLogoLoadingScreen;
    public RawImage valhallaLoadingScreenBack;
    public Image valhallaLoadingScreenImage;
    public CanvasGroup archieLoadingScreen;
    public GameObject tapToContinueLabel;
    public GameObject loadingLabel;
    public GameObject proceedingLabel;
    public Text storyEventsText;
    public Image background;
    public GameObject avatarsFolder;
    private float progressToContinue = 0.9f;

    //Elements
    [SerializeField]
    private Slider slider = null;

    #region Text
    /// <summary>
    /// Returns the localized text of the first entry under this level in the loadingScreenText
    /// dialog whose listed triggers and declared triggers all equal the session's values, or null
    /// when none does. An entry with neither section always matches, so the order of the data
    /// decides which entry wins.
    /// </summary>
    private string GetText(Level loadingLevel)
    {
        var jsonNode = DialogManager.GetDialog(DIALOG_KEY);
        var levelNode = jsonNode[loadingLevel.ToString()];
        var levelTextNode = levelNode.Children.FirstOrDefault(v =>
        {
            var jsonTriggers = v[TRIGGERS] as JSONClass;
            if (jsonTriggers != null)
            {
                foreach (var item in jsonTriggers)
                {
                    var type = item.Key.ParseEnum<TriggerName>();
                    var triggerResult = item.Value.Value.ParseEnum<StoryEventName>();
                    if (Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers[type] != triggerResult)
                    {
                        return false;
                    }
                }
            }

            var jsonDeclaredTriggers = v[DECLARED_TRIGGERS] as JSONClass;
            if (jsonDeclaredTriggers != null)
            {
                foreach (var item in jsonDeclaredTriggers)
                {
                    var type = item.Key.ParseEnum<TriggerName>();
                    var triggerResult = item.Value.Value.ParseEnum<StoryEventName>();
                    if (Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[type] != triggerResult)
                    {
                        return false;
                    }
                }
            }
            
            return true;
        });

        if (levelTextNode != null)
        {
            // The key uses the entry's position among all entries, so the third entry (index 2)
            // reads tavern/loadingScreenText/<level>/2/text.
            string key = string.Format("tavern/{0}/{1}/{2}/{3}", DIALOG_KEY, loadingLevel, levelNode.Children.ToList().IndexOf(levelTextNode), TEXT);
            return LocalizationManager.Localized(key);
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region Archie Loading Screen
    /// <summary>
    /// Clearing both flags makes this screen wait for a tap through ProceedToNextLevel.
    /// </summary>
    private void ShowArchieLoadingScreen(Level level)
    {
        archieLoadingScreen.gameObject.SetActive(true);
        proceedToNextLevel = false;
        planProceedToNextLevel = false;

        var text = GetText(level);
        storyEventsText.text = text;

        string backgroundPath = string.Format(BACKGROUND, level, Extensions.AspectRatio());
        Debug.Log(string.Format("Background for loading screen: {0}", backgroundPath));
        background.sprite = Resources.Load<Sprite>(backgroundPath);


        ShowAvatars(level);

        PlayVikingSoundBeforeLevel();
    }

    /// <summary>
    /// Gives one pooled StoryEventAvatar child to each entry whose visibleIf condition passes (a
    /// missing condition counts as visible) and hides the unused rest. There must be at least as
    /// many children as visible entries, since First throws on an empty list.
    /// </summary>
    private void ShowAvatars(Level level)
    {
        Debug.LogFormat("ShowAvatars for level {0}", level);
        var jsonNode = DialogManager.GetDialog(AVATARS_KEY);
        var levelNode = jsonNode[level.ToString()];
        string filePath = string.Format("common/{0}/{1}", AVATARS_KEY, level);
        var images = avatarsFolder.GetComponentsInChildren<StoryEventAvatar>(true).ToList();

        foreach (var item in levelNode.Children)
        {
            Debug.LogFormat("Working on avatar: {0}", item);
            if (DialogManager.CheckConditionNodeByKey(item, "visibleIf", conditionChecker: FindObjectOfType<DialogTavern>().ConditionChecker, defaultResult: true))
            {
                var stEventAvatar = images.First();
                images.Remove(stEventAvatar);

                // The index counts hidden entries too, so an avatar's path such as
                // common/storyEventAvatars/<level>/3 stays tied to its data entry.
                int index = levelNode.Children.ToList().IndexOf(item);

                stEventAvatar.gameObject.SetActive(true);
                stEventAvatar.Load(item, string.Format("{0}/{1}", filePath, index));
            }
        }

        images.ForEach(image => image.gameObject.SetActive(false));

    }

    #endregion

    #region Sounds
    private void PlayVikingSoundBeforeLevel()
    {
        var roomSwitcher = FindObjectOfType<RoomSwitcher>();
        SceneManager.vikingSpeachSound.PlayIWillTellYouSound(roomSwitcher.room.sigurdLevelLoadingVoice.GetValue());
    }
    #endregion

    #region Start Loading Level
    private void ChangeArchieLoadingScreenOpacity(float alpha)
    {
        archieLoadingScreen.alpha = alpha;
    }

    private IEnumerator SlowShowArchieLoadingScreen(Level level, float duration)
    {
        ShowArchieLoadingScreen(level);
        float time = 0;
        while (true)
        {
            time += Time.deltaTime;
            // Alpha is elapsed time over duration: with duration 1 it is about 0.5 after half a
            // second, and the loop ends on the first frame past duration.
            ChangeArchieLoadingScreenOpacity(time / duration);
            if (time > duration)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The picture stays hidden unless the check below passes and a LoadingImageChanger is found.
    /// </summary>
    void ShowValhallaLogoLoadingScreen(Level level)
    {
        Debug.LogFormat("ShowValhallaLogoLoadingScreen");
        valhallaLoadingScreenBack.enabled = true;
        valhallaLoadingScreenBack.color = Color.black;
        valhallaLoadingScreenImage.enabled = false;

        proceedToNextLevel = true;
        valhallaLogoLoadingScreen.SetActive(true);

        //Show valhalla image on title or "retry" game
        if (Singleton<LevelManager>.Instance.CurrentLevel == Level.TitleScreen
            ||
            (Singleton<LevelManager>.Instance.GetLastEndingName() != StoryEventName.None &&
                            Singleton<GameDataManager>.Instance.FindEnding(Singleton<LevelManager>.Instance.GetLastEndingName()).IsFinishingEnding()))
        {
            LoadingImageChanger loadingImageChanger = FindObjectOfType<LoadingImageChanger>();

            if (loadingImageChanger != null)
            {
                valhallaLoadingScreenImage.enabled = true;
                valhallaLoadingScreenImage.sprite = loadingImageChanger.loadingImage;
            }
        }
    }

    /// <summary>
    /// Both entry points run GetText on the same level, so they agree on which screen appears while
    /// the triggers stay unchanged: the logo screen here when there is no text, the Archie screen
    /// after the transition when there is.
    /// </summary>
    public void OnStartLoadingNewLevel(Level loadingLevel)
    {
        var text = GetText(loadingLevel);
        if (text != null)
        {
        }
        else
        {
            ShowValhallaLogoLoadingScreen(loadingLevel);
        }
    }

    public void OnLevelTransitionDone(Level loadingLevel)
    {
        var text = GetText(loadingLevel);
        if (text != null)
        {
            StartCoroutine(SlowShowArchieLoadingScreen(loadingLevel, duration: 1f));
        }
    }
    #endregion

    #region Display Progress and Allow Next
    public void UpdateProgress(float progress)
    {
        slider.value = progress;

        // At 0.95 with the voice still playing, only the loading label is on; after a tap, the
        // proceeding label replaces the tap label.
        tapToContinueLabel.SetActive(ReadyToContinue() && !planProceedToNextLevel);
        loadingLabel.SetActive(!ReadyToContinue());
        proceedingLabel.SetActive(planProceedToNextLevel);
    }

    private bool ReadyToContinue()
    {
        // Without a speech source, only the slider value counts.
        if (SceneManager.vikingSpeachSound != null)
        {
            return slider.value >= progressToContinue && !SceneManager.vikingSpeachSound.IsVikingSpeaking();
        }
        else
        {
            return slider.value >= progressToContinue;
        }
    }

    public void Hide()
    {
        archieLoadingScreen.gameObject.SetActive(false);
        valhallaLogoLoadingScreen.SetActive(false);
    }

    public void ProceedToNextLevel()
    {
        if (ReadyToContinue())
        {
            planProceedToNextLevel = true;
            // Pushing the slider to 1 refreshes the labels so proceeding shows.
            UpdateProgress(1);
        }
    }

    private void Update()
    {
        // planProceedToNextLevel is cleared only by ShowArchieLoadingScreen, so proceedToNextLevel
        // stays true until the next Archie screen.
        if (planProceedToNextLevel)
        {
            proceedToNextLevel = true;
        }
    }
    #endregion
}
