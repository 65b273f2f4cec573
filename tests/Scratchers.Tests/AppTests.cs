using UnityEngine;
using Xunit;

public class AppTests 
{
	public AppTests ()
	{
		TicketTests.Reset ();
	}

	[Fact]
	public void SplashLoadsSceneOneOnceAfterOneAndAHalfSeconds ()
	{
		new GameObject ("Splash").AddComponent<SplashScreen> ();
		Host.Frames (70);
		Assert.Empty (Host.loadedScenes);
		Host.Frames (10);
		Assert.Equal (new[] { "1" }, Host.loadedScenes);
	}
}
