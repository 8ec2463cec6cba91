using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with a fresh engine, services as a new player finds them (nobody signed in,
/// no ad ready, an unpaid store) and its own PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Directory.CreateDirectory(folder);
		PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.txt");
		EngineHost.Reset();
		Social.Reset();
		Advertisement.Reset();
		UnityPurchasing.storePays = false;
		Analytics.SentEvents.Clear();
	}

	public void Dispose() {
		EngineHost.Reset();
		Directory.Delete(folder, true);
	}
}
