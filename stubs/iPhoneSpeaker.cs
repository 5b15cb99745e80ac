// Stand-in for the plug-in that routes sound to the phone's loudspeaker: there is one loudspeaker
// here, so it does nothing.
public static class iPhoneSpeaker
{
	public static void ForceToSpeaker ()
	{
	}
}
