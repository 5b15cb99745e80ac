/*
 * Records microphone input on a button press, then plays the recording back while picking
 * character talk animations from its loudness. event_btn_escuchar starts or ends a recording by
 * setting the state. Update advances the UserStates machine at most one step per frame, and only
 * while InputController.inputONsound is set. The steps post notifications for input flags,
 * animations and video capture. After playback starts, a coroutine waits the clip length plus one
 * second and sets StopListeningAudio, which restores the buttons and input and returns to
 * NoTalking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScriptAudioManager : MonoBehaviour {
	
	/// <summary>
	/// Filled by configureMicrophone; maxFreq is the sample rate for both the live recording and
	/// the trimmed playback clip.
	/// </summary>
	private int minFreq ;
	private int maxFreq ;

	private bool isUserTalking;
	private int userStillTalking;
	private bool userStartedTalking;
	private bool userFinishedTalking;

	/// <summary>
	/// Idle frames between microphone restarts: with 40, calls 1 to 40 of flushRamIfNeeded only
	/// count and call 41 restarts.
	/// </summary>
	public int ramFlushFreq = 40;
	/// <summary>
	/// Percentage; configureAudioSource divides it by 100, so 100 gives AudioSource volume 1.0.
	/// </summary>
	[Range(0.0f, 100.0f)]
	public float volume = 100.0f;
	public float micSensitivity = 80.0f;
	public float pitch = 1.0f;
	/// <summary>
	/// Debounce window in seconds for event_btn_escuchar.
	/// </summary>
	private float voiceDelay = 0.7f;
	/// <summary>
	/// Last loudness band animated during playback (-1 before any). Bands 1 to 3 are posted only
	/// when the band changes, but idle is posted on every quiet frame.
	/// </summary>
	private int voiceLastAnim = -1;

	public Image recButton;
	public Image stopButton;
	public Image alertRec;
	public Text alertRecText;

	private UserStates state;
	private bool audioStartedPlaying;
	private bool audioFinishedPlaying;

	private float voiceNextUsage;
	int needFlush ;
	/// <summary>
	/// While true, the NoTalking step keeps the microphone recording; while false, it stops it. It
	/// is cleared when recording starts and set again at StopListeningAudio.
	/// </summary>
	private bool blockSound = true;
	private bool lastBlockSound = true;

	private enum UserStates {NoTalking, StartTalking, Talking, StopTalking, StartListeningAudio, ListeningAudio, StopListeningAudio };



	/// <summary>
	/// Shows the record prompt only on the first run, tracked by a PlayerPrefs flag, then registers
	/// for the button notification and reads the microphone caps before setting volume and pitch.
	/// </summary>
	void Start(){
		alertRecText.text="Haz click para grabar!";
	
		if (PlayerPrefs.GetInt ("isOpenBocadillo", -1) != 1) {
			alertRec.gameObject.SetActive(true);
			PlayerPrefs.SetInt("isOpenBocadillo",1);
			PlayerPrefs.Save();
		} else {
			alertRec.gameObject.SetActive(false);
		}
		NotificationCenter.DefaultCenter().AddObserver(this, "event_btn_escuchar");
		state = UserStates.NoTalking;
		configureMicrophone ();
		configureAudioSource ();
	
	}
	
	void Update () {		

		// Posts sound input on every frame the stop button is visible, that is, from the start of
		// a recording until it is stopped.
		if(stopButton.gameObject.activeSelf){
			NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSound",true));
		}

		// With the flag off, the state machine pauses where it is rather than resetting.
		if (!InputController.inputONsound)
						return;


		switch (state) {
				case UserStates.NoTalking: 
					// Idle: with blockSound set, keep the default microphone recording and restart
					// it periodically; otherwise make sure it is stopped.
					if(blockSound){
						if (!Microphone.IsRecording(null)) {
							StartMicrophone();
						}
						checkUserTalk(); 
						if(state == UserStates.NoTalking)
							flushRamIfNeeded();
					} else {
						if (Microphone.IsRecording(null)){
							StopMicrophone();
						}
					}
	
						break;
			// Lasts one frame: moves to Talking, starts the listen animation and posts false for
			// internal sound input.
			case UserStates.StartTalking:
				state = UserStates.Talking;
				NotificationCenter.DefaultCenter().PostNotification(this, "StartListenAnimation");
				blockSound = false;
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundInterno",blockSound));
					break;
			case UserStates.Talking:
					checkUserTalk(); 		
						break;
			// Also lasts one frame, so playback begins on the following Update.
			case UserStates.StopTalking:
				state = UserStates.StartListeningAudio;
				blockSound = false;
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundInterno",blockSound));
					break;
			case UserStates.StartListeningAudio:
				// Entered once per recording; the next frame starts the loudness loop below.
				state = UserStates.ListeningAudio;
				NotificationCenter.DefaultCenter().PostNotification(this, "StartVideoRecordingNot");
						// The clip is trimmed before the microphone stops, because the trim reads
						// the current recording position. The trim already destroyed the microphone's
						// clip, so only the device is stopped, not the new clip.
						prepareAudioClipForPlaying ();
						Microphone.End (null);
						PlayAudioClip ();
					break;
			case UserStates.ListeningAudio:
				//espectro 
				float[] spectrum = new float[128];
				AudioListener.GetOutputData(spectrum, 0);
				float maxV = 0;
				foreach(float f in spectrum){
					if(f>maxV){
						maxV=f;
					}
				}
			
				Debug.Log(maxV);
				
				if(maxV>0.1300){
					if(voiceLastAnim!=3){
						NotificationCenter.DefaultCenter().PostNotification(this, "StartTalk3Animation");
						voiceLastAnim=3;
					}
				}else if(maxV>0.0700){
					if(voiceLastAnim!=2){
						NotificationCenter.DefaultCenter().PostNotification(this, "StartTalk2Animation");
						voiceLastAnim=2;
					}
				}else if(maxV>0.0200){
					if(voiceLastAnim!=1){
						NotificationCenter.DefaultCenter().PostNotification(this, "StartTalkAnimation");
						voiceLastAnim=1;
					}
				}else{
					NotificationCenter.DefaultCenter().PostNotification(this, "StartIdleAnimation");
					voiceLastAnim=0;
				}
						break;
			// Set by the turnInputOn coroutine after playback; resets flags and buttons, ends
			// video capture and returns to idle.
			case UserStates.StopListeningAudio:
				lastBlockSound = true;
				blockSound = true;
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundInterno",true));
				NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputTouch",true));	
				recButton.gameObject.SetActive(true);
				stopButton.gameObject.SetActive(false);
				alertRec.gameObject.SetActive(false);
				NotificationCenter.DefaultCenter().PostNotification(this, "StartIdleAnimation");
				NotificationCenter.DefaultCenter().PostNotification(this, "StopVideoRecordingNot");
				state = UserStates.NoTalking;
					break;
					
		}
	}
	
	/// <summary>
	/// Toggles recording. If the stop button is hidden, a new recording starts. Otherwise the
	/// recording ends if the state is Talking, and both buttons stay hidden until
	/// StopListeningAudio shows the record button again.
	/// </summary>
	public void event_btn_escuchar(Notification notification){
		// Every call, accepted or not, pushes voiceNextUsage 0.7 s ahead. A press at t=1.0 is
		// accepted, one at t=1.5 is ignored and moves the window to 2.2, and one at t=2.3 is
		// accepted.
		if (Time.time > voiceNextUsage) {
						voiceNextUsage = Time.time+voiceDelay;
		
				if (!stopButton.gameObject.activeSelf) {
			
			
						recButton.gameObject.SetActive (false);
						stopButton.gameObject.SetActive (true);
						NotificationCenter.DefaultCenter ().PostNotification (this, "StopAnimation");

			 
			
						// Whatever the intermediate value, Update next sees StartTalking.
						state = UserStates.Talking;	
						StopMicrophone();
						StartMicrophone();
						alertRecText.text="Haz click para parar!";
						NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","StartMicrophone"));
						state = UserStates.StartTalking;
				} else {
						// A press outside Talking still hides both buttons but leaves the state
						// unchanged.
						if (state == UserStates.Talking) {
							state = UserStates.StopTalking;
							NotificationCenter.DefaultCenter().PostNotification(this, "StartIdleAnimation");
							NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputTouch",false));
							NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","StopMicrophone"));
						}
						recButton.gameObject.SetActive (false);
						stopButton.gameObject.SetActive (false);
						 alertRec.gameObject.SetActive(false);
				}

	
		}
		voiceNextUsage = Time.time + voiceDelay ;

	}

	private void checkUserTalk(){
	}
	
	/// <summary>
	/// Destroys the current clip, starts a looping 300-second recording at maxFreq on the default
	/// device, and returns only once the device reports a write position above zero.
	/// </summary>
	public void StartMicrophone ()
	{
			Destroy (GetComponent<AudioSource> ().clip);
			GetComponent<AudioSource> ().clip = Microphone.Start (null, true, 300 , maxFreq);
			while (Microphone.GetPosition (null) <= 0) {
			}
	}
	
	/// <summary>
	/// Destroys the clip before ending the device; restarts get a fresh clip from StartMicrophone.
	/// </summary>
	public void StopMicrophone ()
	{
			Destroy (GetComponent<AudioSource> ().clip);
			Microphone.End (null);
	}
	
	/// <summary>
	/// Copies the samples up to the current write position into a new mono clip at maxFreq and
	/// swaps it in for the long recording. For example, 3 s recorded at 44100 Hz gives pos = 132300
	/// samples.
	/// </summary>
	private void prepareAudioClipForPlaying ()
	{
			int pos = Microphone.GetPosition (null);
			float[] soundata = new float[pos];
			AudioClip tempClip = AudioClip.Create ("tempClip", pos ,1, maxFreq, false, false);
			GetComponent<AudioSource> ().clip.GetData (soundata, 0);
			tempClip.SetData (soundata , 0);
			Destroy (GetComponent<AudioSource> ().clip);
			GetComponent<AudioSource> ().clip = tempClip;
	}
	
	/// <summary>
	/// The cast truncates the length: a 3.8 s clip gives 3, and with the extra second
	/// StopListeningAudio is set after 4 s.
	/// </summary>
	private void PlayAudioClip ()
	{
			GetComponent<AudioSource> ().Play ();
			StartCoroutine(turnInputOn((int)GetComponent<AudioSource> ().clip.length));
	}
	
	/// <summary>
	/// Runs on idle frames while the microphone is on; each restart replaces the recording clip and
	/// resets the counter.
	/// </summary>
	private void flushRamIfNeeded ()
	{
			if (needFlush >= ramFlushFreq) {
					StopMicrophone ();
					StartMicrophone ();
					needFlush = 0;
			} else {
					needFlush ++;
			}
	}
	
	/// <summary>
	/// Queries the default device; when both minimum and maximum are 0, recording falls back to
	/// 44100 Hz.
	/// </summary>
	void configureMicrophone(){
			Microphone.GetDeviceCaps(null, out minFreq, out maxFreq);
			if(minFreq + maxFreq == 0){
					maxFreq= 44100;
			}
	}
	
	void configureAudioSource(){
			GetComponent<AudioSource>().volume=volume / 100;
			GetComponent<AudioSource>().pitch=pitch;
	}
	
	IEnumerator turnInputOn(int time){
			yield return new WaitForSeconds(time+1);
			state = UserStates.StopListeningAudio;
	}

}
