/*
 * Opens a Flurry session at start, logs a test event every 300th frame and ends the session on
 * destroy. Also declares an attribute that takes a Type.
 */
using UnityEngine;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(Type type) {
	}
}

public class main : MonoBehaviour
{
	private string FLURRY_API = "FLURRY_API_KEY";

	void Start ()
	{
		FlurryAgent.Instance.onStartSession(FLURRY_API);
	}
	
	void Update ()
	{
		if (Time.frameCount % 300 == 0) {
			FlurryAgent.Instance.logEvent("test update");
		}
	}

	void OnDestroy()
	{
		FlurryAgent.Instance.onEndSession();
	}
}
