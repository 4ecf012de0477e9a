/*
 * Checks the boot chain: "first" holds past 0.9 s, "splash" follows by 1.1 s, and a Splash tap
 * opens Main.
 */
using UnityEngine;
using Xunit;

public class BootTests : Play
{
	[Fact]
	public void FirstSceneLoadsSplashAfterOneSecondThenMainOnATap()
	{
		Host.LoadScene("first");
		Run(0.9f);
		Assert.Equal("first", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("splash", Application.loadedLevelName);
		Run(1f);
		Do("tap Splash");
		Run(0.1f);
		Assert.Equal("Main", Application.loadedLevelName);
	}
}
