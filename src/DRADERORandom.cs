/*
 * Seeds Unity's random generator once per run from the tick count and the current thread id, and
 * logs the seed it used.
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Random = UnityEngine.Random;

public static class DRADERORandom {
	private const int SEED = -1126351628;

	private static bool inited = false;

	private static int seed = 0;

	/// <summary>
	/// Generates the seed according to TickCount and ThreadID.
	/// </summary>
	private static int GenerateSeed() {
		return Environment.TickCount*31 + Thread.CurrentThread.ManagedThreadId;
	}

	public static void SetRandom() {
		// Later calls return here, so only the first call sets the seed.
		if(inited) return;
		inited = true;
		seed = GenerateSeed();
		Random.InitState(seed);
		UnityEngine.Debug.LogFormat("RANDOM SEED: {0}", seed);
	}
}
