/*
 * Asks the player to confirm an action. Show activates the panel, turns on a partial pause owned
 * by this panel, sets localized header and body keys for the chosen confirmation type, and stores
 * the callback. Yes and No both close after a short real-time delay that lifts the pause and
 * deactivates the object. Yes also runs the stored callback.
 */
using UnityEngine;
using System;
using System.Collections;

public class ConfirmationPanel : MonoBehaviour
{
    public enum Type : byte
    {
        RESTART,
        RESET_PROGRESS,
        EXIT_TO_TAVERN,
        EXIT_TO_MENU,
        EXIT_FROM_GAME,
    }

    public LocalizedText header;
    public LocalizedText text;

    private Action action;

    private const string RESTART_HEADER_KEY                =  "RESTART_STORY_HEADER";
    private const string RESTART_TEXT_KEY                  =  "CONFIRM_LOST_PROGRESS_TEXT";

    private const string RESET_HEADER_KEY                  =  "RESET_PROGRESS_HEADER";
    private const string RESET_TEXT_KEY                    =  "CONFIRM_RESET_PROGRESS_TEXT";

    private const string EXIT_TO_TAVERN_HEADER_KEY         =  "EXIT_TO_TAVERN_HEADER";
    private const string EXIT_TO_TAVERN_TEXT_KEY           =  "CONFIRM_EXIT_TO_TAVERN_TEXT";

    private const string EXIT_TO_MENU_HEADER_KEY           =  "EXIT_TO_MAIN_MENU_HEADER";
    private const string EXIT_TO_MENU_TEXT_KEY             =  "CONFIRM_EXIT_TO_MAIN_MENU_TEXT";

    private const string EXIT_FROM_GAME_HEADER_KEY         = "EXIT_FROM_GAME_HEADER";
    private const string EXIT_FROM_GAME_TEXT_KEY           = "CONFIRM_EXIT_FROM_GAME_TEXT";

    public void Show(Type confirmationType, Action action)
    {
        gameObject.SetActive(true);

        TimeManager.partialPause.SetOnBy(this);

        ChangePanelType(confirmationType);

        // The callback is replaced on each Show, and Yes invokes whichever one was stored last.
        this.action = action;
    }  

    private void ChangePanelType(Type confirmationType)
    {
        // If either text reference is unset, the keys are left as they were and nothing is
        // refreshed.
        if (header != null && text != null)
        {
            switch (confirmationType)
            {
                case Type.RESTART:
                    header.key = RESTART_HEADER_KEY;
                    text.key   = RESTART_TEXT_KEY;
                    break;
                case Type.RESET_PROGRESS:
                    header.key = RESET_HEADER_KEY;
                    text.key   = RESET_TEXT_KEY;
                    break;
                case Type.EXIT_TO_TAVERN:
                    header.key = EXIT_TO_TAVERN_HEADER_KEY;
                    text.key   = EXIT_TO_TAVERN_TEXT_KEY;
                    break;
                case Type.EXIT_TO_MENU:
                    header.key = EXIT_TO_MENU_HEADER_KEY;
                    text.key = EXIT_TO_MENU_TEXT_KEY;
                    break;
                case Type.EXIT_FROM_GAME:
                    header.key = EXIT_FROM_GAME_HEADER_KEY;
                    text.key = EXIT_FROM_GAME_TEXT_KEY;
                    break;
            }

            header.UpdateText();
            text.UpdateText();
        }
    }

    public void Hide()
    {
        StartCoroutine(HideRoutine());
    }

    private IEnumerator HideRoutine()
    {
        // wait to prevent double tap bug
        yield return new WaitForSecondsRealtime(0.1f);

        // The delay above uses unscaled time, so it finishes regardless of Time.timeScale. The
        // partial pause is then released by the same owner that set it in Show.
        TimeManager.partialPause.SetOffBy(this);
        gameObject.SetActive(false);
    }

    public void Yes()
    {
        Hide();        

        // Hide only starts the delayed close, so the callback runs at once, while the panel is
        // still active and the partial pause is still on.
        action();
    }

    public void No()
    {
        Hide();
    }
}
