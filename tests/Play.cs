using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine, PlayerPrefs and InputController's flags are static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Launches the example's own scenes and reads what a player would see.
/// </summary>
static class Play
{
	static readonly string prefs = Path.Combine (Path.GetTempPath (), "game-tests-PlayerPrefs.txt");
	static StringWriter output;

	/// <summary>
	/// A new launch, from empty PlayerPrefs unless the last launch's are kept; one frame runs.
	/// </summary>
	public static void Launch (string scene = "SceneGame", bool keepPrefs = false)
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
		if (!keepPrefs)
			File.Delete (prefs);
		InputController.inputON = InputController.inputONsound = InputController.inputONsoundInterno = true;
		InputController.inputONsoundReproVideo = InputController.inputONtouch = InputController.inputONRandAnimation = true;
		output = new StringWriter ();
		Console.SetOut (output);
		Scenes.Launch (scene);
		Engine.Frame ();
	}

	public static void Relaunch ()
	{
		Engine.Quit ();
		Launch (keepPrefs: true);
	}

	public static string Seen { get { return output.ToString (); } }

	public static void Forget ()
	{
		output.GetStringBuilder ().Clear ();
	}

	public static T Get<T> (string name)
	{
		return Engine.Find (name).GetComponent<T> ();
	}

	public static string Text (string name)
	{
		return Get<Text> (name).text;
	}

	public static bool Shown (string name)
	{
		return Engine.Find (name).activeSelf;
	}

	public static bool InState (string name, string state)
	{
		return Get<Animator> (name).GetCurrentAnimatorStateInfo (0).IsName (state);
	}

	public static int Coins { get { return ((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance (); } }

	public static void Post (string name, object data)
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (null, name, data));
	}
}
