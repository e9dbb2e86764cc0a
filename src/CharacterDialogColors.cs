/*
 * Maps a speaker name to a bubble color and a text color, with a light grey bubble default for
 * unknown names.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterDialogColors
{
	public static Color GetColor(string character)
	{
		// Names are compared exactly and are case-sensitive.
		if (character == "Sigurd")
			return Extensions.hexToColor("#e6ccac");
		else if (character == "BeardedMan")
			return new Color(0.9f, 1f, 0.9f);
		else
			return new Color(0.9f, 0.9f, 0.9f);
	}

	public static Color GetTextColor(string character)
	{
		if (character == "Sigurd")
			return new Color(0.41f, 0.41f, 0.41f);
		else
			return new Color(0.41f, 0.41f, 0.41f);
	}
}
