/*
 * Drives the character's Animator and sound from clicks, moving touches, a 15-second random timer
 * and notifications from other components. A mouse click raycasts into the 2D scene and picks a
 * Body, Head, LeftHand or RightHand reaction. A moving touch over Body or Head starts Love. On
 * each frame with touch input on, it posts TurnOnOffInputSound false while a reaction state plays
 * and true otherwise. Any animation start clears hasToStartRandomAnimation. The timer plays a
 * random animation only if nothing cleared that flag since its previous tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScriptCharacterController : MonoBehaviour {

    /// <summary>
    /// Stops a continuing swipe from retriggering Love. It is cleared when the touch ends or when
    /// Update sees no reaction state playing.
    /// </summary>
    private bool loveAnimationRunning = false;

    public List<AudioClip> leftHandClips;
    public AudioClip bodyClip;
    public AudioClip rightHandClip;
    public AudioClip headClip;
    public List<AudioClip> loveClips;
    public List<AudioClip> tiredClips;

    /// <summary>
    /// Value of the sound-input notification Update last posted.
    /// </summary>
    private bool lastStateSond;

    private Animator animator;
    public 	float loveAnimation=5;
    public int turnanimationon = 2;

    /// <summary>
    /// Cleared by every animation start and set again by every timer tick that passes the input
    /// checks.
    /// </summary>
    private bool hasToStartRandomAnimation = true;
    
    /// <summary>
    /// The animator is assigned after scheduling the timer but well before its first call at 15 s.
    /// </summary>
    void Start () {
		iPhoneSpeaker.ForceToSpeaker();


		InvokeRepeating ("startRandomAnimation", 15, 15);
		animator = GetComponent<Animator> ();
        NotificationCenter.DefaultCenter().AddObserver(this, "StartDefendAnimation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartListenAnimation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartTalkAnimation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartTalk1Animation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartTalk2Animation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartTalk3Animation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StartIdleAnimation");
        NotificationCenter.DefaultCenter().AddObserver(this, "StopAnimation");
	}
	
	// Update is called once per frame
	void Update () {
		// Click and touch handling and the sound-input posts run only while touch input is
		// enabled.
		if(InputController.inputONtouch){
			manageClickInput();
			
			manageTouchInput();
		
					// Reaction states post sound input off on every frame they play. Any other
					// state posts it on and also releases the Love lock.
					if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Body")
						|| animator.GetCurrentAnimatorStateInfo (0).IsName ("Head")
						|| animator.GetCurrentAnimatorStateInfo (0).IsName ("LeftHand")
						|| animator.GetCurrentAnimatorStateInfo (0).IsName ("RightHand")
						|| animator.GetCurrentAnimatorStateInfo (0).IsName ("Tired")
						|| animator.GetCurrentAnimatorStateInfo (0).IsName ("Love")) {

						NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInputSound", false));
						lastStateSond = false;

					} else {
						NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInputSound", true));
						loveAnimationRunning = false;
						lastStateSond = true;
					}
		
					// If the Talk state plays while sound input is off, the character is forced
					// back to Idle.
					if (!InputController.inputONsound) {
							if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Talk")) {
									StartIdleAnimation ();
							}
					}
		

				}

		// Defend is not in the reaction list above, so with touch on the same frame posts true and
		// then false here.
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Defend")) {
						NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInputSound", false));
			
				}
	}
	
	IEnumerator aplicarEstado(){
		yield return new WaitForSeconds(1);
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSound",lastStateSond));
	}

    /// <summary>
    /// Posts event_btn_escuchar on every frame the mouse button is held while the selected UI
    /// object's button is named btn-escucha. Any exception, for example when nothing is selected,
    /// is ignored.
    /// </summary>
    void manageClickInput()
    {
		try {
			if (Input.GetMouseButton (0)) {
						if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Button> ().name == "btn-escucha") {
								NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "event_btn_escuchar", string.Empty));
						}
			
				}
		} catch (System.Exception) {}

			// A new click posts the video-sound notification, then casts a zero-length ray at the
			// click's world point, so only a collider under the cursor is hit. The hit object's
			// name selects the reaction.
			if (Input.GetMouseButtonDown (0)) {
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundReproVideo",true));
				Vector2 touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPos), Vector2.zero);
				
				if(hit){
					Debug.Log(hit.transform.gameObject.name);
					string objectName = hit.transform.gameObject.name;
					
					
					if(objectName.Equals("Body")){
						startBodyAnimation();
					}else if(objectName.Equals("Head")){
						startHeadAnimation();
					}else if(objectName.Equals("LeftHand")){
						startLeftHandAnimation();
					}else if(objectName.Equals("RightHand")){
						startRightHandAnimation();
					}
				}
			}
		}    
    
    /// <summary>
    /// For each moving touch, posts the video-sound notification. Unless Love is already running,
    /// it raycasts the touch point, and hitting Body or Head starts Love once until the touch ends.
    /// </summary>
    void manageTouchInput()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {

            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundReproVideo",true));
				if (!loveAnimationRunning)
				{
				//obtengo las coordenadas tocadas
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);			

			
                if (hit)
                {
                    //obtengo el Game Object
                    string objectName = hit.transform.gameObject.name;                 
                    
                    if (objectName.Equals("Body") || objectName.Equals("Head"))
                    {
                        loveAnimationRunning = true;
						setLoveAnimationToFalse();
                        startLoveAnimation();
                    }
                }
				}
            }
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                loveAnimationRunning = false;
            }
        }
    }
    
    /// <summary>
    /// Each tap reaction posts its event name, sets its Animator trigger, blocks the next random
    /// tick and plays its clip on the shared AudioSource, replacing any sound already playing.
    /// </summary>
    void startBodyAnimation(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","startBodyAnimation"));
		StartCoroutine(turnInputOn(turnanimationon));
		animator.SetTrigger("Body");
		hasToStartRandomAnimation = false;
		GetComponent<AudioSource>().clip = bodyClip;
			GetComponent<AudioSource>().Play();
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void startHeadAnimation(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","startHeadAnimation"));
		StartCoroutine(turnInputOn(turnanimationon));
		animator.SetTrigger("Head");
		hasToStartRandomAnimation = false;
		GetComponent<AudioSource>().clip = headClip;
			GetComponent<AudioSource>().Play();
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void startLeftHandAnimation(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","startLeftHandAnimation"));
		StartCoroutine(turnInputOn(turnanimationon));
		animator.SetTrigger("LeftHand");
		hasToStartRandomAnimation = false;
		// The integer Random.Range excludes its upper bound, so indices run from 0 to Count-1; the
		// list must not be empty.
		GetComponent<AudioSource>().clip = leftHandClips[Random.Range(0,leftHandClips.Count)];
			GetComponent<AudioSource>().Play();
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void startRightHandAnimation(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","startRightHandAnimation"));
		StartCoroutine(turnInputOn(turnanimationon));
		animator.SetTrigger("RightHand");
		hasToStartRandomAnimation = false;
		GetComponent<AudioSource>().clip = rightHandClip;
			GetComponent<AudioSource>().Play();
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void startLoveAnimation(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","startLoveAnimation"));
		StartCoroutine(turnInputOn(turnanimationon));
		animator.SetTrigger("Love");
		hasToStartRandomAnimation = false;
		GetComponent<AudioSource>().clip = loveClips[Random.Range(0,loveClips.Count)];
		GetComponent<AudioSource>().Play();
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	/// <summary>
	/// Runs both as a notification handler and directly from Update when Talk plays with sound
	/// input off.
	/// </summary>
	void StartIdleAnimation(){
		
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","StartIdleAnimation"));
		animator.SetTrigger("Idle");
		hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void StartDefendAnimation(Notification notification){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","StartDefendAnimation"));
		animator.SetTrigger("Defend");
		hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}

	void StartListenAnimation(){

		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","StartListenAnimation"));
	NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"PauseVideoRecording",string.Empty));
		hasToStartRandomAnimation = false;
		animator.SetTrigger("Listen");
	}
		
	/// <summary>
	/// Stops the current clip, posts sound input on and touch input off, then posts
	/// StartListenAnimation, which this component also observes.
	/// </summary>
	void StopAnimation()
	{
		GetComponent<AudioSource> ().Stop ();
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInputSound", true));
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInputTouch", false));
	
		NotificationCenter.DefaultCenter ().PostNotification (this, "StartListenAnimation");
		
		hasToStartRandomAnimation = false;
	}


	IEnumerator PauseVideoRecordingDelay(){
		yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// ScriptAudioManager posts StartTalkAnimation, StartTalk2Animation and StartTalk3Animation for
	/// playback loudness bands 1 to 3; each handler only sets its trigger.
	/// </summary>
	void StartTalkAnimation()
	{
		animator.SetTrigger ("Talk");
		hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}

	void StartTalk1Animation()
	{
		animator.SetTrigger ("Talk1");
		hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}

	void StartTalk2Animation()
	{
		animator.SetTrigger ("Talk2");
		hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void StartTalk3Animation()
	{
		animator.SetTrigger ("Talk3");

			hasToStartRandomAnimation = false;
		StartCoroutine(PauseVideoRecordingDelay());
	}


	
	/// <summary>
	/// Reached only from the random timer; plays one of tiredClips, which must not be empty.
	/// </summary>
	void startTiredAnimation(){
		StartCoroutine(turnInputOn(2));
		animator.SetTrigger("Tired");
		hasToStartRandomAnimation = false;
		GetComponent<AudioSource>().clip = tiredClips[Random.Range(0,tiredClips.Count)];
			GetComponent<AudioSource>().Play();	
			StartCoroutine(PauseVideoRecordingDelay());
	}
	
	void setLoveAnimationToFalse(){
		StartCoroutine(setLoveAnimationNotRunning(loveAnimation));
		StartCoroutine(PauseVideoRecordingDelay());
	
	}
	
	IEnumerator setLoveAnimationNotRunning(float time){
		time=0;
		yield return new WaitForSeconds(time);
	}
	
	/// <summary>
	/// Needs all four InputController flags on, then picks 0 to 3 (head, left hand, right hand,
	/// tired). For example, a tap at 20 s clears the flag, so the 30 s tick skips playing but
	/// re-arms it, and the 45 s tick can play.
	/// </summary>
	void startRandomAnimation(){
		

		if(InputController.inputONtouch && InputController.inputONRandAnimation && InputController.inputONsound && InputController.inputONsoundInterno){
			

			if(hasToStartRandomAnimation){

				int randomInt = Random.Range(0,4);
				if(randomInt == 0){
					startHeadAnimation();
				}else if(randomInt == 1){
					startLeftHandAnimation();
				}else if(randomInt == 2){
					startRightHandAnimation();
				}else if(randomInt == 3){
					startTiredAnimation();
				}
			}
			hasToStartRandomAnimation = true;
		}
	}

	IEnumerator turnInputOn(int time){
		time=0;
		yield return new WaitForSeconds(time);
	}
}
