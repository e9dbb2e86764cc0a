/*
 * Fills an avatar slot from a JSON node. It loads the picture from Resources by the node's avatar
 * value, and takes the name and status from localization, using the JSON values when a lookup
 * comes back empty. The status comes from the first texts entry whose state names a story event
 * the LevelManager has declared. When no entry matches, question marks are shown.
 */
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class StoryEventAvatar : MonoBehaviour
{
	private const string AVATAR_IMAGE = "UI/LoadingScreen/Level Backgrounds/Avatars/{0}";

	private const string AVATAR = "avatar";
	private const string NAME = "name";
	private const string TEXTS = "texts";
	private const string STATE = "state";
	private const string TEXT = "text";

	public Text name;
	public Text status;
	public Image image;

	public void Load(JSONNode avatar, string keyPrefix)
	{
		var imgName = string.Format(AVATAR_IMAGE, avatar[AVATAR].Value);
		image.sprite = Resources.Load<Sprite>(imgName);
		Debug.LogFormat("Slot {0} set to {1}", transform.Path(), imgName);
		name.text = LocalizationManager.Localized(keyPrefix + "/name", null);
		if (name.text == string.Empty)
		{
			name.text = avatar[NAME].Value;
		}
		
		var textNode = avatar[TEXTS].Children.FirstOrDefault(node => LevelManager.Instance.StoryEventDeclared(node[STATE].Value.ParseEnum<StoryEventName>()));
		if (textNode != null)
		{
			var textKeyPrefix =  keyPrefix + "/texts";
			// The localization key uses the entry's position in the list; for example, the third
			// entry gives keyPrefix/texts/2/text.
			var textIndex = avatar[TEXTS].Children.ToList().IndexOf(textNode);
			var key = textKeyPrefix + "/" + textIndex + "/" + TEXT;
			status.text = LocalizationManager.Localized(key, null);
			if (status.text == string.Empty)
			{
				status.text = textNode[TEXT].Value;
			}
		}
		else
		{
			status.text = "?????";
		}
	}

}
