/*
 * Plays this object's audio clip for three seconds whenever the StartFlowersAnimation notification
 * arrives, the same name the flower animation listens for; a coroutine starts playback, waits,
 * then stops it.
 */
using UnityEngine;
using System.Collections;

public class ScriptOle : MonoBehaviour {

	private AudioSource audioSource;

	// Use this for initialization
	void Start () {

		audioSource = this.GetComponent<AudioSource>();
		NotificationCenter.DefaultCenter().AddObserver(this,"StartFlowersAnimation");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void StartFlowersAnimation (Notification notification)
	{
		StartCoroutine(startStopSound());
	}

	IEnumerator startStopSound(){
		audioSource.Play();
		yield return new WaitForSeconds(3);
		audioSource.Stop();
	}
}
