/*
 * Forwards a dialog skip request from the UI to DialogManager.Skip.
 */
using UnityEngine;

public class DialogControl : MonoBehaviour
{

	public DialogControl()
    {
	}

    public void Skip()
    {
        DialogManager.Skip();
    }

    public void Continue()
    {
        
    }
}
