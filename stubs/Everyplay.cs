// Stand-in for the Everyplay screen-recording plug-in: it keeps the recording's state, numbers each
// recording, and plays and uploads the last one.
using System;
using System.Collections;
using UnityEngine;

public class Everyplay
{
	public static Everyplay SharedInstance = new Everyplay ();
	public event Action<int> UploadDidComplete;
	static bool recording, paused;
	static int recordings;

	static Everyplay ()
	{
		Engine.launching += () => {
			SharedInstance = new Everyplay ();
			recording = paused = false;
			recordings = 0;
		};
	}

	/// <summary>
	/// Always true in this stub, whereas the Everyplay plug-in answers whether the device can
	/// record.
	/// </summary>
	public static bool IsSupported ()
	{
		return true;
	}

	public static void StartRecording ()
	{
		recording = true;
		Engine.Print ("Everyplay starts recording " + (recordings + 1));
	}

	public static void StopRecording ()
	{
		if (recording)
			recordings++;
		recording = paused = false;
		Engine.Print ("Everyplay stops recording");
	}

	public static bool IsRecording ()
	{
		return recording;
	}

	public static bool IsPaused ()
	{
		return paused;
	}

	public static void ResumeRecording ()
	{
		paused = false;
	}

	public static void PlayLastRecording ()
	{
		Engine.StartRoutine (null, playAndUpload (recordings));
	}

	static IEnumerator playAndUpload (int videoId)
	{
		Engine.Print ("Everyplay plays recording " + videoId);
		yield return new WaitForSeconds (1);
		Engine.Print ("Everyplay uploaded recording " + videoId);
		SharedInstance.UploadDidComplete?.Invoke (videoId);
	}
}
