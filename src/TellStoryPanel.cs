/*
 * Panel offering to start or repeat a story. Show loads the enemy icon by name from Resources,
 * using the default sprite when none is found. It picks the header and button localization keys by
 * whether the story is new, and stores the callbacks. Submit and Cancel run their callback, if
 * any, and hide the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TellStoryPanel : AnimatedUIPanel
{
    [SerializeField]
    private Image enemyImage;
    [SerializeField]
    private Sprite defaulEnemySprite;

    [SerializeField]
    private LocalizedText header;
    [SerializeField]
    private LocalizedText okButtonText;

    private Action okAction;
    private Action cnclAction;

    private const string NEW_STORY_KEY = "STORY_TELL";
    private const string OLD_STORY_KEY = "STORY_TOLD";
    private const string START_STORY_KEY = "STORY_START";
    private const string REPEAT_STORY_KEY = "STORY_REPEAT";

    public void Show(bool isNewStory, string enemyName, Action submitAction, Action cancelAction)
    {
        Show();
        var sprite = Resources.Load<Sprite>("UI/EnemyIcons/" + enemyName);
        if(sprite == null)
        {
            sprite = defaulEnemySprite;
        }

        okAction = submitAction;
        cnclAction = cancelAction;

        enemyImage.sprite = sprite;
        // A new story gives STORY_TELL and STORY_START; a told one gives STORY_TOLD and
        // STORY_REPEAT.
        header.key = isNewStory ? NEW_STORY_KEY : OLD_STORY_KEY;
        okButtonText.key = isNewStory ? START_STORY_KEY : REPEAT_STORY_KEY;

        // Changing the keys updates the labels only once UpdateText is called.
        header.UpdateText();
        okButtonText.UpdateText();

    }

    public void Submit()
    {
        if(okAction != null)
        {
            okAction();
        }
        Hide();
    }

    public void Cancel()
    {
        if (cnclAction != null)
        {
            cnclAction();
        }
        Hide();
    }

    
}
