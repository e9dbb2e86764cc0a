/*
 * Listens for dialog result nodes of type lockedDialog for this room and, once the dialog hangs,
 * shows the locked-story panel with the node's text key.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShowLockedLevelPanel : MonoBehaviour 
{
    public string room;
	public Effect effect;

	void Start ()
	{
		DialogManager.onResultNodeEvent += ShowPanel;
	}

	void ShowPanel (SimpleJSON.JSONNode node)
	{
		// Short-circuiting means room is read only after the node is confirmed to have type
		// lockedDialog.
		if (node ["type"] != null && node ["type"].Value == "lockedDialog" && node ["room"].Value == room) 
		{
			DialogManager.WaitUntilDialogHanged().Then(() => 
				{
					UIManager.Instance.StoryLockedPanel.Show (node ["textKey"].Value, OkAction, CancelAction);
                }); 
		}
	}

	/// <summary>
	/// OK closes the dialog and runs the effect only after closing completes; Cancel just unhangs
	/// the dialog.
	/// </summary>
	void OkAction ()
	{
		DialogManager.Close(false).Then(() => 
		{
			effect.Run().Done();
		});
	}

	void CancelAction ()
	{
		DialogManager.Unhang().Done();
	}

	private void OnDestroy ()
	{
		DialogManager.onResultNodeEvent -= ShowPanel;
	}
}
