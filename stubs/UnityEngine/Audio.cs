// Stand-in for the Unity engine's audio: clips of float samples, sources that play them in real
// time, the listener's mix, and a microphone that records the WAV file MICROPHONE_WAV names.
using System;
using System.Collections.Generic;
using System.Linq;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Null for a silent clip; samples past its end are silent too.
		internal float[] data;
		internal int samples, channels, frequency;

		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		public bool GetData (float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				data [i] = sample (offsetSamples * channels + i);
			return true;
		}

		public bool SetData (float[] data, int offsetSamples)
		{
			if (this.data == null || this.data.Length < samples * channels)
				Array.Resize (ref this.data, samples * channels);
			Array.Copy (data, 0, this.data, offsetSamples * channels, Math.Min (data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}

		internal float sample (int index)
		{
			return data != null && index < data.Length ? data [index] : 0;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		// The clip that plays; it goes silent once it is destroyed, as in the engine.
		internal AudioClip playing;
		double startedAt;

		public void Play ()
		{
			playing = clip;
			startedAt = Engine.realTime;
			Engine.Print (name + " plays " + clip.name);
		}

		public void Stop ()
		{
			if (playing is object)
				Engine.Print (name + " stops " + playing.name);
			playing = null;
		}

		/// <summary>
		/// The sample reached now, or -1 when nothing plays.
		/// </summary>
		internal int position ()
		{
			if (playing == null)
				return -1;
			int p = (int)((Engine.realTime - startedAt) * playing.frequency * pitch);
			return p < playing.samples ? p : -1;
		}
	}

	public static class AudioListener
	{
		/// <summary>
		/// Fills samples with the latest samples of the mix of what is playing now.
		/// </summary>
		public static void GetOutputData (float[] samples, int channel)
		{
			Array.Clear (samples, 0, samples.Length);
			foreach (AudioSource s in Engine.objects.SelectMany (o => o.components).OfType<AudioSource> ()) {
				int end = s.position ();
				for (int i = 0; i < samples.Length && end >= 0; i++) {
					int k = end - samples.Length + i;
					if (k >= 0)
						samples [i] += s.playing.sample (k * s.playing.channels + channel) * s.volume;
				}
			}
		}
	}

	/// <summary>
	/// The device's stand-in: it records, in real time from its beginning, the mono WAV file that
	/// MICROPHONE_WAV names, and silence when that is unset or the file is over.
	/// </summary>
	public static class Microphone
	{
		// The device records until End, even when the script destroys the clip it handed out.
		static AudioClip recording;
		static bool looping;
		static double startedAt;
		static string loadedPath;
		static int loadedRate;
		static float[] loaded;

		public static AudioClip Start (string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = AudioClip.Create ("Microphone", lengthSec * frequency, 1, frequency, false, false);
			recording.data = read (frequency);
			looping = loop;
			startedAt = Engine.realTime;
			return recording;
		}

		public static bool IsRecording (string deviceName)
		{
			return recording is object;
		}

		public static int GetPosition (string deviceName)
		{
			if (recording is null)
				return 0;
			long p = (long)((Engine.realTime - startedAt) * recording.frequency);
			return (int)(looping ? p % recording.samples : Math.Min (p, recording.samples));
		}

		public static void End (string deviceName)
		{
			recording = null;
		}

		public static void GetDeviceCaps (string deviceName, out int minFreq, out int maxFreq)
		{
			minFreq = 0;
			maxFreq = 0;
		}

		static float[] read (int rate)
		{
			string path = Environment.GetEnvironmentVariable ("MICROPHONE_WAV");
			if (string.IsNullOrEmpty (path))
				return null;
			if (path != loadedPath || rate != loadedRate) {
				using (WaveFileReader reader = new WaveFileReader (path)) {
					ISampleProvider provider = reader.ToSampleProvider ();
					if (reader.WaveFormat.SampleRate != rate)
						provider = new WdlResamplingSampleProvider (provider, rate);
					List<float> all = new List<float> ();
					float[] buffer = new float[rate];
					int n;
					while ((n = provider.Read (buffer)) > 0)
						all.AddRange (buffer.Take (n));
					loaded = all.ToArray ();
				}
				loadedPath = path;
				loadedRate = rate;
			}
			return loaded;
		}
	}
}
