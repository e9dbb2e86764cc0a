/*
 * Forwards named game events to Unity Analytics, Amplitude or both, as chosen once by Init. Init
 * must run first: until it sets the shared initialized flag, every LogEvent call returns without
 * sending anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class DRADEROAnalytics {

	private static bool useUnityAnalytics = false;
	private static bool useAmplitudeAnalytics = false;
	private static bool isInitialized = false;
    private const string AMPLITUDE_ID = "YOUR_AMPLITUDE_API_KEY";

    public static void Init(bool useUnity, bool useAmplitude) {
		useUnityAnalytics = useUnity;
		useAmplitudeAnalytics = useAmplitude;
		if (useAmplitude) {
			string deviceUniqueID = SystemInfo.deviceUniqueIdentifier;
            Amplitude.Instance.logging = true;
			// Amplitude is started with the device identifier as its user id when one is
			// available, and without it otherwise.
			if (string.IsNullOrEmpty(deviceUniqueID)) {
				Amplitude.Instance.init(AMPLITUDE_ID);
			}
			else {
				Amplitude.Instance.init(AMPLITUDE_ID, deviceUniqueID);
			}
		}
		isInitialized = true;
	}

	public static void LogEvent(string eventName) {
		if (!isInitialized) {
			return;
		}

		if (useUnityAnalytics) {
			Analytics.CustomEvent(eventName);
		}
		if (useAmplitudeAnalytics) {
			Amplitude.Instance.logEvent(eventName);
		}
	}

	/// <summary>
	/// Same routing as the one-argument overload, with the dictionary passed unchanged to each
	/// enabled backend.
	/// </summary>
	public static void LogEvent(string eventName, IDictionary<string, object> eventData) {
		if (!isInitialized) {
			return;
		}

		if (useUnityAnalytics) {
			Analytics.CustomEvent(eventName, eventData);
		}
		if (useAmplitudeAnalytics) {
			Amplitude.Instance.logEvent(eventName, eventData);
		}
	}
}
