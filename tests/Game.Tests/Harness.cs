using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the example's host, with its own empty PlayerPrefs
/// file, and plays it by typed lines.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		File.WriteAllText(prefs, "{}");
		UnityEngine.Random.InitState(7);
		// Statics that a new run of the game starts without.
		typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GooglePlayGames.PlayGamesPlatform.Reset();
	}

	/// <summary>Boots scene 0 and returns what it showed.</summary>
	protected static string Boot() => Host.Boot();

	/// <summary>Boots and waits until the menu scene is up.</summary>
	protected static string Menu()
	{
		var shown = Boot() + Host.Do("wait 5");
		Assert.Contains(1, SceneManager.Loaded);
		return shown;
	}

	/// <summary>Runs typed lines and returns everything they printed.</summary>
	protected static string Do(params string[] lines) => string.Concat(lines.Select(Host.Do));

	public void Dispose()
	{
		PlayerLoop.Reset();
		File.Delete(prefs);
	}
}
