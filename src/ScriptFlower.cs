/*
 * Keeps a flower sprite hidden until the StartFlowersAnimation notification, then animates it with
 * a repeating sound for animationTime seconds. Start disables the Animator and SpriteRenderer and
 * subscribes; the handler re-enables them, and a coroutine later cancels the sound repeats and
 * hides both again.
 */
using UnityEngine;
using System.Collections;

public class ScriptFlower : MonoBehaviour {

	private Animator animator;
	private SpriteRenderer spriteRenderer;
	public int animationTime=3;
	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		audioSource = this.GetComponent<AudioSource>();
		animator = this.GetComponent<Animator>();	
		animator.enabled=false;
		spriteRenderer = this.GetComponent<SpriteRenderer>(); 
		spriteRenderer.enabled=false;
		NotificationCenter.DefaultCenter().AddObserver(this,"StartFlowersAnimation");
	}

	private void StartFlowersAnimation (Notification notification)
	{
		spriteRenderer.enabled=true;
		animator.enabled=true;
		StartCoroutine(stopAnimation(animationTime));
		// First play is immediate, then every 0.4 s; with animationTime 3 that gives about eight
		// plays.
		InvokeRepeating("playSound",0.0f,0.4f);

	}
	// Update is called once per frame
	void Update () {
	
	}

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
