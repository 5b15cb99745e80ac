/*
 * Records gameplay with Everyplay and runs two share dialogs, driven by notifications whose names
 * match its handler methods. Start clears the share text and begins recording; stop ends it, shows
 * the first dialog and disables input through TurnOnOffInput. Accepting replays the recording; a
 * finished upload fills urlShare from the video id and opens the second dialog, which can send
 * that text to WhatsApp. Every dialog button re-enables input before hiding its dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptVideoManager : MonoBehaviour {

	public Image recButton;
	public Image stopButton;
	public Image alertRec;
	public Text alertRecText;
	public Image customDialogShare;
	public Image customDialogShareWhats;
	public string urlShare;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"PauseVideoRecording");
		NotificationCenter.DefaultCenter().AddObserver(this,"ResumeVideoRecording");
		NotificationCenter.DefaultCenter().AddObserver(this,"StartVideoRecordingNot");
		NotificationCenter.DefaultCenter().AddObserver(this,"StopVideoRecordingNot");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartVideoRecording (){
		urlShare = string.Empty;
		// Removing before adding keeps a single subscription, so repeated starts don't make
		// UploadDidComplete run several times per upload.
		Everyplay.SharedInstance.UploadDidComplete -= UploadDidComplete;
		Everyplay.SharedInstance.UploadDidComplete += UploadDidComplete;
		// On unsupported devices nothing records, but the handler is still subscribed and urlShare
		// is still cleared.
		if(Everyplay.IsSupported()){
			Everyplay.StartRecording();
		}
	}

	public void StartVideoRecordingNot(Notification notification){
		StartVideoRecording();
	}

	public void StopVideoRecordingNot(Notification notification){
		Everyplay.StopRecording();
		customDialogShare.gameObject.SetActive(true);
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInput",false));
	}
	
	public void PauseVideoRecording (Notification notification){
		if(Everyplay.IsRecording()){
		}
	}
	
	public void ResumeVideoRecording (Notification notification){
		if(Everyplay.IsPaused()){
			Everyplay.ResumeRecording();
		}
	}

	/// <summary>
	/// Does not stop recording itself; it only posts event_btn_escuchar with an empty payload for
	/// other listeners to act on.
	/// </summary>
	public void StopVideoRecording(){
		//Envia mensaje a todos qeu hacer con el sonido.
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"event_btn_escuchar",string.Empty));
	}

	public void PlayLastRecording(){
		Everyplay.PlayLastRecording();
	}

	public void OnAcceptShare(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInput",true));
		customDialogShare.gameObject.SetActive(false);
		// Only on supported devices is TurnOnOffInputSoundReproVideo posted false and the last
		// recording played; otherwise the dialog just closes.
		if(Everyplay.IsSupported()){
			NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInputSoundReproVideo",false));
			PlayLastRecording ();
		}
	}

	public void OnCancelShare(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInput",true));
		customDialogShare.gameObject.SetActive(false);
	}

	private void UploadDidComplete(int videoId){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"logScr","finUpload"));
		urlShare="https://everyplay.com/videos/"+videoId+" by fentaria.co";
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"logScr",videoId.ToString()));

		customDialogShareWhats.gameObject.SetActive(true);
	}

	public void OnAcceptShareWhats(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInput",true));
		customDialogShareWhats.gameObject.SetActive(false);
		// urlShare is URL-escaped so spaces and other characters survive as the text parameter of
		// the whatsapp URL scheme.
		Application.OpenURL (string.Format ("whatsapp://send?text={0}", WWW.EscapeURL (urlShare)));
	}
	
	public void OnCancelShareWhats(){
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"TurnOnOffInput",true));
		customDialogShareWhats.gameObject.SetActive(false);
	}
}
