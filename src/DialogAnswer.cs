/*
 * Sets up one answer button in a dialog. Its text comes from DialogManager for the current dialog
 * variation, and the first answer state whose condition holds picks the look and the click action.
 * A matching state sets the color and badge from the state name and follows the state's goto on
 * click. Without one, the answer uses its own color and icon and goes to the answer. Hide dims and
 * locks the button, and Show restores it.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class DialogAnswer : MonoBehaviour
{
    public Text text;
    public Button button;
    public Image image;
    public Image declaredTriggerIcon;

    private const string ICONS_PATH = "UI/Dialogs/";
    private const string DEFAULT_ICON_NAME = "answerSignLight";

    public void Init(JSONNode answer, string answerKey)
    {
        GetComponent<CanvasGroup>().alpha = 1;
        declaredTriggerIcon.enabled = false;

        UnityEngine.Events.UnityAction buttonAction = null;

        string currentVariationKey = DialogManager.currentDialogVariation.GetStringValue();
        
        text.text = (string)DialogManager.GetProperty(answer, "text", currentVariationKey, answerKey);

        JSONNode stateNodes = DialogManager.GetProperty(answer, "answerStates");
        // Picks the first state whose condition holds; if none holds, stateNode is null and
        // the answer is set up as a stateless one below.
        JSONNode stateNode = stateNodes == null ? null : stateNodes.Children.FirstOrDefault(node => DialogManager.CheckCondition(node["stateCondition"]));
        if (stateNode != null)
        {

            // State names other than new, locked and completed leave the text color as it was
            // before this call.
            if (stateNode["stateName"].Value.Equals("new"))
            {
                text.color = Extensions.hexToColor("#70ba7c");
                declaredTriggerIcon.enabled = true;
                declaredTriggerIcon.sprite = LoadAnswerStateIcon("new");
                declaredTriggerIcon.color = Extensions.hexToColor("#8a7a62");
            }
            else if (stateNode["stateName"].Value.Equals("locked"))
            {
                text.color = Extensions.hexToColor("#70ba7c");
            }
            else if (stateNode["stateName"].Value.Equals("completed"))
            {
                text.color = Extensions.hexToColor("#70ba7c");
                declaredTriggerIcon.enabled = true;
                declaredTriggerIcon.sprite = LoadAnswerStateIcon("told");
                declaredTriggerIcon.color = Extensions.hexToColor("#c4c3c3");
            }

            string iconName = (string) DialogManager.GetProperty(stateNode, "answerIcon");
            image.sprite = LoadIcon(iconName);

           
            // Each click handler first disables the button so a second tap cannot run the dialog
            // step twice. buttonAction is null here, so += simply assigns.
            buttonAction += () =>
            {
                button.interactable = false;

                SceneManager.viking.GetComponent<TalkingCharacter>().SaySound();
                // Results of the answer are processed before those of the state, and then the
                // state's goto runs.
                DialogManager.ProcessResult(answer);
                DialogManager.ProcessResult(stateNode);
                DialogManager.ProcessGoTo(stateNode, true, this);
            };
        }
        else
        {
            string textColor = (string) DialogManager.GetProperty(answer, "textColor");
            if (textColor == null)
            {
                text.color = CharacterDialogColors.GetTextColor("Sigurd");
            }
            else
            {
                text.color = Extensions.hexToColor(textColor);
            }

            string iconName = (string) DialogManager.GetProperty(answer, "answerIcon");
            image.sprite = LoadIcon(iconName);
            if (string.IsNullOrEmpty(iconName))
            {
                // Without an icon name the default sign is loaded and tinted to match the text
                // color.
                image.color = text.color;
            }

            buttonAction = () =>
            {
                button.interactable = false;

                SceneManager.viking.GetComponent<TalkingCharacter>().SaySound();
                DialogManager.GoTo(answer, true, this);
            };
        }

        // Init can run again on the same object, so old listeners are removed to keep one handler
        // per click.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(buttonAction);

        button.interactable = true;
    }

    public void Hide()
    {
        GetComponent<CanvasGroup>().alpha = 0.35f;

        button.interactable = false;
    }

    public void Show()
    {
        GetComponent<CanvasGroup>().alpha = 1.0f;

        button.interactable = true;
    }

    private Sprite LoadIcon(string iconName)
    {
        // Empty or null names fall back to the default sign, e.g. null loads
        // UI/Dialogs/answerSignLight from Resources.
        if (string.IsNullOrEmpty(iconName)) iconName = DEFAULT_ICON_NAME;

        var path = ICONS_PATH + iconName;

        var icon = Resources.Load<Sprite>(path);
        // A missing sprite is logged and null is returned, which leaves the Image without a
        // sprite.
        if (icon == null)
        {
            Debug.LogError("Can't load answer icon: " + iconName);
        }

        return icon;
    }

    private Sprite LoadAnswerStateIcon(string iconName)
    {
        // The Russian locale picks a localized badge, e.g. new becomes new_ru.
        if (LocalizationManager.Locale() == "ru")
        {
            return LoadIcon(iconName + "_ru");
        }
        else
        {
            return LoadIcon(iconName);
        }
    }
}
