/*
 * Plays this object's sound for three seconds whenever a StartBirdsAnimation notification arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScriptBackgroundBird : MonoBehaviour {
	
	
	private AudioSource audioSource;

	
	void Start () {
		audioSource = GetComponent<AudioSource>();
		NotificationCenter.DefaultCenter().AddObserver(this, "StartBirdsAnimation");
	}
	
	void Update () {
	}
	
	void StartBirdsAnimation(Notification notification){
		
		StartCoroutine(startStopSound());
		
	}
	
	/// <summary>
	/// One coroutine runs per notification: a second call at 2 s restarts the sound, and the first
	/// coroutine stops it at 3 s.
	/// </summary>
	IEnumerator startStopSound(){
		audioSource.Play();
		
	
	
		yield return new WaitForSeconds(3);
		
		
		audioSource.Stop();
	}
}
