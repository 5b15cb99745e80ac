/*
 * Checks the launch scene's timing and that a relaunch drops the previous launch's observers.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchSceneLoadsTheGameAfterLoadingTimeAndKeepsTheLoadingScreen ()
	{
		// The store must appear between 1.8 and 2.2 seconds.
		Play.Launch ("SceneLaunch");
		Engine.Run (1.8f);
		Assert.Null (Engine.Find ("Store"));
		Engine.Run (0.4f);
		Assert.NotNull (Engine.Find ("Store"));
		Assert.Null (Engine.Find ("GameLaunch"));
		Assert.NotNull (Engine.Find ("LoadingScreen"));
	}

	[Fact]
	public void NotificationsSkipTheObserversOfALaunchThatIsOver ()
	{
		Play.Launch ();
		Play.Relaunch ();
		// One post after a relaunch must give exactly one record.
		Play.Post ("flurryEvent", "once");
		Assert.Single (FlurryAgent.Instance.records, "event once");
	}
}
