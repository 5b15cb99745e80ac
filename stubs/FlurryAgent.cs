// Stand-in for the Flurry analytics plug-in: it records the session's start and end and each event
// logged, and prints each one.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
	public static FlurryAgent Instance = new FlurryAgent ();
	public readonly List<string> records = new List<string> ();

	static FlurryAgent ()
	{
		Engine.launching += () => Instance = new FlurryAgent ();
	}

	public void onStartSession (string apiKey)
	{
		record ("session started");
	}

	public void logEvent (string eventId)
	{
		record ("event " + eventId);
	}

	public void onEndSession ()
	{
		record ("session ended");
	}

	void record (string what)
	{
		records.Add (what);
		Engine.Print ("Flurry " + what);
	}
}
