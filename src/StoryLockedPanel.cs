/*
 * Confirmation panel. Show opens it, sets the body text by localization key and stores two
 * callbacks; Submit and Cancel each run their callback, if any, and then hide the panel.
 */
using System;

public class StoryLockedPanel : AnimatedUIPanel
{
    public LocalizedText header;
    public LocalizedText text;
	
    private Action okAction;
    private Action cnclAction;

    public void Show(string textKey, Action submitAction, Action cancelAction)
    {
        Show();
		// The key is applied after opening, and UpdateText refreshes the label right away.
		text.key = textKey;
        text.UpdateText();

        okAction = submitAction;
        cnclAction = cancelAction;
    }

    public void Submit()
    {
        if (okAction != null)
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
