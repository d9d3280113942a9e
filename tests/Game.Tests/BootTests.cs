/*
 * Boot keeps the loading percentage up past 3.1 seconds and opens menu scene 1 within another
 * second.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void IntroShowsLoadingAndOpensTheMenu()
	{
		var shown = Boot() + Do("wait 3.1");
		Assert.Matches(@"LoadingText: Loading\.\.\. \d\d%", shown);
		Assert.DoesNotContain(1, SceneManager.Loaded);
		Do("wait 1");
		Assert.Equal(new[] { 1 }, SceneManager.Loaded);
	}
}
