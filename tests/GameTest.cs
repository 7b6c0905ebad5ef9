// Each test starts the program as the README's start command does: fresh PlayerPrefs file, main menu loaded.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		EngineLoop.Reset();
		// GetTempFileName creates an empty file, so each test starts with no saved keys; Dispose
		// deletes it afterwards.
		PlayerPrefs.path = Path.GetTempFileName();
		GoogleIAB.owned = sku => false;
		Screen.width = 960;
		Screen.height = 640;
		Program.Start(false);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		File.Delete(PlayerPrefs.path);
	}

	protected static string Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
		// Errors the engine loop collected during the commands fail the test before the screen
		// text is returned.
		Assert.Empty(EngineLoop.errors);
		return Program.Show();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static GameObject Named(string name)
	{
		// Returns the first transform in search order with that name, or null when none matches.
		foreach (Transform t in (Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.name == name) return t.gameObject;
		return null;
	}
}
