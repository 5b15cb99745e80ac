/*
 * Holds global input switches as static booleans that other scripts can read, and flips them when
 * the named notifications registered in Start arrive. Each TurnOnOff handler casts the
 * notification data to bool. flurryEvent casts the data to a string and logs it as a Flurry event,
 * and logScr passes its string to the PlayerLog component on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputController : MonoBehaviour
{
	
	//Flurry
	private string FLURRY_API = "FLURRY_API_KEY";
	
	List<string> Eventlog = new List <string> ();
	string guiText = string.Empty;
	public int maxLines = 10;

	public static bool inputON = true;
	public static bool inputONsound = true;
	public static bool inputONsoundInterno = true;
	public static bool inputONsoundReproVideo = true;
	public static bool inputONtouch = true;
    
	public static bool inputONRandAnimation = true;
   
	// Use this for initialization
	void Start ()
	{
		FlurryAgent.Instance.onStartSession(FLURRY_API);
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffInput");
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffInputSound");
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffInputSoundInterno");
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffInputSoundReproVideo");
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffInputTouch");
		NotificationCenter.DefaultCenter ().AddObserver (this, "TurnOnOffRandAnimation");
		NotificationCenter.DefaultCenter ().AddObserver (this, "logScr");
		NotificationCenter.DefaultCenter ().AddObserver (this, "flurryEvent");
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private void flurryEvent (Notification notification)
	{
		// Notification data that is not a string throws InvalidCastException here.
		string tag = (string)notification.data;
		FlurryAgent.Instance.logEvent(tag);
	}

	void TurnOnOffRandAnimation (Notification notification)
	{
		inputONRandAnimation = (bool)notification.data;
    
	}
    
    
	void TurnOnOffInputSound (Notification notification)
	{
		inputONsound = (bool)notification.data;
    
	}
    
	void TurnOnOffInputSoundInterno (Notification notification)
	{
		inputONsoundInterno = (bool)notification.data;
    
	}
    
	void TurnOnOffInputSoundReproVideo (Notification notification)
	{
		inputONsoundReproVideo = (bool)notification.data;
	}
    
    
	void TurnOnOffInputTouch (Notification notification)
	{
		inputONtouch = (bool)notification.data;
    
	}
    
	/// <summary>
	/// The master switch also sets the touch, sound and random-animation flags. It leaves
	/// inputONsoundInterno and inputONsoundReproVideo unchanged, so those follow only their own
	/// notifications.
	/// </summary>
	void TurnOnOffInput (Notification notification)
	{
		inputON = (bool)notification.data;
		inputONtouch = inputON;
		inputONsound = inputON;
		inputONRandAnimation = inputON;
	}
	void OnGUI ()
	{
	}

	void logScr (Notification notification)
	{
		foreach (string it in Eventlog) {
		}
		GetComponent<PlayerLog> ().AddEvent ((string)notification.data);

	}
}
