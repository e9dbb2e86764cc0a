using UnityEngine;

/// <summary>
/// Application-level actions of the menus.
/// </summary>
public static class ApplicationController
{
	// No store id stands in the files; this placeholder is opened instead.
	private const string RATE_APP_URL = "https://example.com/rate-app";

	/// <summary>
	/// Opens the store page where the player can rate the game.
	/// </summary>
	public static void RateApp() {
		Application.OpenURL(RATE_APP_URL);
	}
}
