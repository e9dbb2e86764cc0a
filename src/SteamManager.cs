using Steamworks;
using UnityEngine;

/// <summary>
/// Starts the Steam API once and runs its callbacks every frame. Initialized is false when Steam
/// is not running; the purchases then stay off.
/// </summary>
public class SteamManager : MonoBehaviour
{
	// The Web API key is the publisher's secret and the app id is issued by Steam; neither stands
	// in the files.
	private const string WEB_API_KEY = "";
	private const uint APP_ID = 0;

	private static SteamManager instance;
	private static bool initialized;

	public static bool Initialized {
		get {
			if (instance == null) {
				var go = new GameObject("SteamManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SteamManager>();
			}
			return initialized;
		}
	}

	public static string GetWebApiKey() {
		return WEB_API_KEY;
	}

	public static AppId_t GetAppId() {
		return initialized ? SteamUtils.GetAppID() : new AppId_t(APP_ID);
	}

	void Awake() {
		instance = this;
		initialized = SteamAPI.Init();
		if (!initialized) {
			Debug.Log("[Steamworks] SteamAPI.Init() failed: Steam is not running.");
		}
	}

	void Update() {
		if (initialized) {
			SteamAPI.RunCallbacks();
		}
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
			if (initialized) {
				SteamAPI.Shutdown();
				initialized = false;
			}
		}
	}
}
