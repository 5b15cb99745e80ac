/*
 * Runs the character scene through Play and Scenes, one fresh launch per fact, and checks what a
 * player would see: the printed log in Play.Seen, animator states and the static input flags of
 * InputController. The facts cover taps on body parts, random animations, voice recording from a
 * WAV file, the share dialogs, the on-screen log, analytics records and the input switches.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

public class CharacterTests
{
	[Fact]
	public void TapsPlayTheirReactionWithSoundInputOffUntilItEnds ()
	{
		Play.Launch ();
		// Each tap is checked at once, while the stub Animator still holds the triggered state,
		// since a triggered clip lasts one second there.
		foreach (string part in new[] { "Head", "LeftHand", "RightHand", "Body" }) {
			Scenes.Tap (part);
			Assert.True (Play.InState ("Character", part));
			Assert.Contains ("Flurry event start" + part + "Animation", Play.Seen);
		}
		// The last tap, on Body, is expected to leave this sound line in the log.
		Assert.Contains ("Character plays body", Play.Seen);
		Assert.False (InputController.inputONsound);
		// 1.1 seconds is past the one-second stub clip, so the reaction has ended and sound input
		// is expected back on.
		Engine.Run (1.1f);
		Assert.True (InputController.inputONsound);
		Scenes.Stroke ("Head");
		Assert.True (Play.InState ("Character", "Love"));
	}

	[Fact]
	public void EveryClipOfAListCanBePicked ()
	{
		Play.Launch ();
		// Thirty taps give the random pick enough tries to reach leftHand2 at least once.
		for (int i = 0; i < 30; i++)
			Scenes.Tap ("LeftHand");
		Assert.Contains ("plays leftHand2", Play.Seen);
	}

	[Fact]
	public void ARandomAnimationPlaysEveryFifteenSeconds ()
	{
		Play.Launch ();
		// 15.2 seconds passes one fifteen-second tick, and the 0.2 seconds left over falls inside
		// the one-second stub clip, so the animator is still in the picked state.
		Engine.Run (15.2f);
		Assert.Contains (new[] { "Head", "LeftHand", "RightHand", "Tired" }, s => Play.InState ("Character", s));
	}

	[Fact]
	public void RandomAnimationSkipsATickAfterAnotherAnimationAndCanBeTired ()
	{
		Play.Launch ();
		ScriptCharacterController character = Play.Get<ScriptCharacterController> ("Character");
		Scenes.Tap ("Body");
		// The Body reaction ends first, then Forget empties the log so only the random call's
		// output is checked.
		Engine.Run (1.1f);
		Play.Forget ();
		character.SendMessage ("startRandomAnimation", null);
		// The first call right after another animation logs no start event, which shows that tick
		// was skipped.
		Assert.DoesNotContain ("Flurry event start", Play.Seen);
		for (int i = 0; i < 60; i++)
			character.SendMessage ("startRandomAnimation", null);
		Assert.Contains ("Character plays tired", Play.Seen);
	}

	[Fact]
	public void TheVoiceIsRecordedAndPlayedBackWithTalkAnimations ()
	{
		// Three seconds of a 0.5-amplitude sine at 44100 Hz, mono float, become the microphone's
		// input through MICROPHONE_WAV.
		string wav = Path.Combine (Path.GetTempPath (), "game-tests-voice.wav");
		using (WaveFileWriter writer = new WaveFileWriter (wav, WaveFormat.CreateIeeeFloatWaveFormat (44100, 1)))
			writer.WriteSamples (Enumerable.Range (0, 44100 * 3).Select (i => 0.5f * (float)Math.Sin (i * 0.06)).ToArray (), 0, 44100 * 3);
		Environment.SetEnvironmentVariable ("MICROPHONE_WAV", wav);
		Play.Launch ();
		Assert.True (Play.Shown ("alertRec"));
		Scenes.Tap ("btn-escucha");
		Assert.True (Play.Shown ("btn-stop"));
		// A tenth of a second after the tap the character is expected to be listening.
		Engine.Run (0.1f);
		Assert.Contains ("Character animator Listen", Play.Seen);
		Engine.Run (1.5f);
		Scenes.Click ("StopVideoRecording");
		Assert.False (Play.Shown ("btn-stop"));
		// 3.5 seconds covers playback of the recording, during which a talk animation is logged.
		Engine.Run (3.5f);
		// The variable is cleared so later launches do not read this file.
		Environment.SetEnvironmentVariable ("MICROPHONE_WAV", null);
		Assert.Contains ("Character animator Talk3", Play.Seen);
		Assert.True (Play.Shown ("btn-escucha"));
		Assert.True (Play.Shown ("customDialogShare"));
		Scenes.Click ("OnCancelShare");
		Assert.True (InputController.inputONtouch);
		Play.Relaunch ();
		// The relaunch keeps PlayerPrefs, and the recording alert is expected not to show a second
		// time.
		Assert.False (Play.Shown ("alertRec"));
	}

	[Fact]
	public void TheRecordedClipIsSharedThroughWhatsApp ()
	{
		Play.Launch ();
		// The recording notifications are posted directly, so the share dialog opens without a
		// real recording.
		Play.Post ("StartVideoRecordingNot", null);
		Play.Post ("StopVideoRecordingNot", null);
		Assert.True (Play.Shown ("customDialogShare"));
		Assert.False (InputController.inputON);
		Scenes.Click ("OnAcceptShare");
		Assert.True (InputController.inputON);
		Engine.Run (1.1f);
		// GUI.Label prints newlines as " / ", so this is the label's upload message over two
		// lines.
		Assert.Contains ("label: finUpload / 1 /", Play.Seen);
		Assert.True (Play.Shown ("customDialogShareWhats"));
		Scenes.Click ("OnAcceptShareWhats");
		Assert.Contains ("opens whatsapp://send?text=https%3A%2F%2Feveryplay.com%2Fvideos%2F1+by+fentaria.co", Play.Seen);
		Assert.False (Play.Shown ("customDialogShareWhats"));

		// A second round checks that cancelling either dialog turns input back on.
		Play.Post ("StopVideoRecordingNot", null);
		Scenes.Click ("OnCancelShare");
		Assert.False (Play.Shown ("customDialogShare"));
		Assert.True (InputController.inputON);
		Scenes.Click ("OnAcceptShare");
		Engine.Run (1.1f);
		// Input is switched off first, so the assertion shows that cancelling the WhatsApp dialog
		// is what turns it back on.
		Play.Post ("TurnOnOffInput", false);
		Scenes.Click ("OnCancelShareWhats");
		Assert.False (Play.Shown ("customDialogShareWhats"));
		Assert.True (InputController.inputON);
	}

	[Fact]
	public void TheOnScreenLogKeepsItsLastMaxLines ()
	{
		Play.Launch ();
		// Twelve lines are posted and the label keeps the last ten, so line1 and line2 are
		// dropped; the trailing " / " comes from a final newline.
		for (int i = 1; i <= 12; i++)
			Play.Post ("logScr", "line" + i);
		// The frame lets the label draw, which is when GUI.Label prints.
		Engine.Frame ();
		Assert.EndsWith ("label: line3 / line4 / line5 / line6 / line7 / line8 / line9 / line10 / line11 / line12 / " + Environment.NewLine, Play.Seen);
	}

	[Fact]
	public void AnalyticsSessionLogsEventsAndATestUpdateEvery300Frames ()
	{
		Play.Launch ();
		Play.Post ("flurryEvent", "tapped");
		// The run is long enough for exactly one "test update" record, as the expected list shows,
		// and Quit adds "session ended".
		Engine.Run (5.05f);
		Engine.Quit ();
		Assert.Equal (new[] { "session started", "session started", "event tapped", "event test update", "session ended" }, FlurryAgent.Instance.records);
	}

	[Fact]
	public void TheMasterInputSwitchLeavesTheInternalAndVideoSoundFlags ()
	{
		Play.Launch ();
		Play.Post ("TurnOnOffInputSoundInterno", false);
		// The master switch clears the main, touch, sound and random-animation flags but leaves
		// the internal-sound and video-sound flags as they are.
		Play.Post ("TurnOnOffInput", false);
		Assert.False (InputController.inputON || InputController.inputONtouch || InputController.inputONsound || InputController.inputONRandAnimation);
		Assert.False (InputController.inputONsoundInterno);
		Assert.True (InputController.inputONsoundReproVideo);
		Play.Post ("TurnOnOffInputSoundReproVideo", false);
		Play.Post ("TurnOnOffRandAnimation", true);
		Play.Post ("TurnOnOffInputTouch", true);
		Assert.False (InputController.inputONsoundReproVideo);
		Assert.True (InputController.inputONRandAnimation && InputController.inputONtouch);
	}
}
