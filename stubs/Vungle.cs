// Stand-in for the Vungle video-ads plug-in: an ad is available a frame after init, and playAd
// plays a placeholder ad of three seconds.
using System;
using System.Collections;
using UnityEngine;

public static class Vungle
{
	public static event Action onCachedAdAvailableEvent, onAdStartedEvent, onAdEndedEvent;

	static Vungle ()
	{
		Engine.launching += () => onCachedAdAvailableEvent = onAdStartedEvent = onAdEndedEvent = null;
	}

	public static void init (string androidAppId, string iosAppId)
	{
		Engine.StartRoutine (null, cacheAd ());
	}

	public static void playAd (bool incentivized, string user, int orientation)
	{
		Engine.StartRoutine (null, play ());
	}

	static IEnumerator cacheAd ()
	{
		yield return null;
		onCachedAdAvailableEvent?.Invoke ();
	}

	static IEnumerator play ()
	{
		onAdStartedEvent?.Invoke ();
		Engine.Print ("Vungle plays an ad");
		yield return new WaitForSeconds (3);
		Engine.Print ("Vungle ad is over");
		onAdEndedEvent?.Invoke ();
	}
}
