/*
 * Starts the app and checks the title scene: the entry scene with ID 4 and the title plane load,
 * menu music plays, the plane moves over time, and both logos are gone after several seconds.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTheTitleWithMusicAndTheBobbingPlane()
	{
		using (App app = new App())
		{
			Assert.Equal("entry", Host.LoadedScene);
			Assert.Equal(4, app.SceneID);
			Assert.NotNull(GameObject.Find("titlePlane(Clone)"));
			app.Do("wait 0.1");
			Assert.True(app.Logged("[sound] play menu music"));
			float y = GameObject.Find("mikuPlane").transform.position.y;
			app.Do("wait 2");
			Assert.NotEqual(y, GameObject.Find("mikuPlane").transform.position.y);
			Assert.NotNull(GameObject.Find("logo"));
			app.Do("wait 5");
			Assert.Null(GameObject.Find("logo"));
			Assert.Null(GameObject.Find("logoBrivivan"));
		}
	}
}
