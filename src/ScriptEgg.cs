/*
 * Keeps an egg sprite and its animator off until a StartEggsAnimation notification. Then it shows
 * them for animationTime seconds with a sound every 0.4 s, until the coroutine hides them.
 */
using UnityEngine;
using System.Collections;

public class ScriptEgg : MonoBehaviour {
	
	private Animator animator;
	private SpriteRenderer spriteRenderer;
	private AudioSource audioSource;
	public int animationTime=3;
	void Start () {
		audioSource = GetComponent<AudioSource>();
		animator = GetComponent<Animator>();
		animator.enabled=false;
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.enabled=false;
		
		NotificationCenter.DefaultCenter().AddObserver(this, "StartEggsAnimation");
	}
	
	void StartEggsAnimation(Notification notification){
		spriteRenderer.enabled=true;
		animator.enabled=true;
		StartCoroutine(stopAnimation(animationTime));
		InvokeRepeating("playSound",0,0.4f);
		
	}
	
	void Update () {
	}
	
	/// <summary>
	/// CancelInvoke also stops repeats started by a later notification. With the default 3 s,
	/// sounds play at t=0 through 2.8.
	/// </summary>
	IEnumerator stopAnimation(int time){
		yield return new WaitForSeconds(time);
		
		CancelInvoke();
		animator.enabled=false;
		spriteRenderer.enabled=false;
	}
	
	void playSound(){
		audioSource.Play();
	}
}
