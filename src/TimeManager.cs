using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using UnityEngine;

/// <summary>
/// The game clock and the pause. GameTime follows Time.time while the game is not paused and is set
/// back by the level (0 on a new session, the saved time on a checkpoint). LevelManager drives it:
/// UpdateTime in Update and FixedUpdate, OnLateUpdate at the end of the frame. Wait resolves on this
/// clock, so it halts in the pause; partialPause (dialogs, panels, cutscenes) does not stop the clock.
/// </summary>
public static class TimeManager
{
	private class Waiting
	{
		public float until;
		public Promise promise;
	}

	private static float gameTime = 0f;

	// Time.time at the last update; below zero until the first one.
	private static float lastTime = -1f;

	private static List<Waiting> waits = new List<Waiting>();

	private static List<Promise> endOfFrameWaits = new List<Promise>();

	public static readonly Mode partialPause = new Mode();

	public static event Action<bool> onPauseChanged;

	public static bool isPaused { get; private set; }

	public static float GameTime() {
		return gameTime;
	}

	public static void SetGameTime(float time) {
		gameTime = time;
		lastTime = Time.time;
	}

	/// <summary>
	/// A new level session: the clock starts at 0, holders of the partial pause and the waits of the
	/// scene left behind are dropped.
	/// </summary>
	public static void Reset() {
		SetGameTime(0f);
		partialPause.ResetMode();
		waits.Clear();
		endOfFrameWaits.Clear();
	}

	/// <summary>
	/// Called from both Update and FixedUpdate: only the time passed since the last call is added.
	/// </summary>
	public static void UpdateTime() {
		float now = Time.time;
		if (lastTime < 0f) {
			lastTime = now;
		}
		if (now > lastTime) {
			if (!isPaused) {
				gameTime += now - lastTime;
			}
			lastTime = now;
		}
		var due = waits.Where(w => w.until <= gameTime).OrderBy(w => w.until).ToList();
		if (due.Count > 0) {
			waits.RemoveAll(due.Contains);
			due.ForEach(w => w.promise.Resolve());
		}
	}

	public static void OnLateUpdate() {
		// Waits made while these resolve belong to the next frame.
		var due = endOfFrameWaits;
		endOfFrameWaits = new List<Promise>();
		due.ForEach(p => p.Resolve());
	}

	public static IPromise Wait(float seconds) {
		var promise = new Promise();
		waits.Add(new Waiting { until = gameTime + seconds, promise = promise });
		return promise;
	}

	public static IPromise WaitForEndOfFrame() {
		var promise = new Promise();
		endOfFrameWaits.Add(promise);
		return promise;
	}

	public static void PauseOrResume() {
		SetPaused(!isPaused);
	}

	public static void Resume() {
		SetPaused(false);
	}

	/// <summary>
	/// The full pause also stops scaled time, so physics, animators and coroutines halt with it.
	/// </summary>
	private static void SetPaused(bool paused) {
		if (paused == isPaused) {
			return;
		}
		isPaused = paused;
		Time.timeScale = paused ? 0f : 1f;
		if (onPauseChanged != null) {
			onPauseChanged(paused);
		}
	}
}
