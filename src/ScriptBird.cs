/*
 * Keeps a bird sprite and its animator off until a StartBirdsAnimation notification. Then it shows
 * them for animationTime seconds and replays the sound every 0.4 s until the coroutine hides them
 * again.
 */
using UnityEngine;
using System.Collections;

public class ScriptBird : MonoBehaviour {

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
		
		NotificationCenter.DefaultCenter().AddObserver(this, "StartBirdsAnimation");
		
	}
	void StartBirdsAnimation(Notification notification){
		
		spriteRenderer.enabled=true;
		animator.enabled=true;

		StartCoroutine(stopAnimation(animationTime));
		InvokeRepeating("playSound",0,0.4f);
	}
	
	void Update () {
	}
	
	/// <summary>
	/// CancelInvoke stops all invokes on this component. With 3 s, sounds play at t=0, 0.4 … 2.8,
	/// roughly eight times.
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
