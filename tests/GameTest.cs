using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with a fresh engine and its own PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Directory.CreateDirectory(folder);
		PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.txt");
		EngineHost.Reset();
	}

	public void Dispose() {
		EngineHost.Reset();
		Directory.Delete(folder, true);
	}
}
