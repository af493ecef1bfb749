using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleTapFetchesUpdateAndTimeThenOpensTheMenuOnTheAboutPage()
	{
		using (App app = new App())
		{
			// A tap at the title's centre gives the button sound and bubble at once, and after
			// half a second the menu (SceneID 3) with the loading object gone.
			app.Do("tap 360 640");
			Assert.True(app.Logged("[sound] play button"));
			Assert.NotNull(GameObject.Find("bubble(Clone)"));
			app.Do("wait 0.5");
			Assert.Equal(3, app.SceneID);
			Assert.Null(GameObject.FindWithTag("loading"));
			Assert.True(app.Logged("[webview] SetMargins 0 128 0 256"));
			Assert.True(app.Logged("[webview] LoadURL http://www.campaign.example/app/about/index.html"));
			Assert.True(app.Logged("[webview] SetVisibility True"));
			app.ClearLog();
			app.Do("tap 360 1184");
			Assert.True(app.Logged("[webview] LoadURL http://www.campaign.example/app/products/index.html"));
			webViewController view = (webViewController)UnityEngine.Object.FindObjectsOfType(typeof(webViewController))[0];
			// With isHorizontal on a 1080 by 1920 screen, the expected margins work out at a scale
			// of 1.5 (1080 / 720) on 1920 by 1080: left 100 × 1.5 = 150, top 50 × 1.5 = 75, right
			// 1920 − 1100 × 1.5 = 270, bottom 1080 − 650 × 1.5 = 105.
			Host.SetScreen(1080, 1920);
			view.hide();
			view.isHorizontal = true;
			view.PosIn720p = new Vector2(100, 50);
			view.SizeIn720p = new Vector2(1000, 600);
			view.show();
			Assert.True(app.Logged("[webview] SetMargins 150 75 270 105"));
		}
	}

	[Fact]
	public void AfterTheCampaignTheLiveTabShowsEnterAndEnterLoadsTheLive()
	{
		using (App app = new App())
		{
			// 540,1184 opens the live tab; with the default clock it hides the web view, offers
			// Enter and sets wasLive to 1.
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5");
			Assert.True(app.Logged("[webview] SetVisibility False"));
			Assert.True(app.Shows("btnEnter"));
			Assert.True(app.Shows("attention03A"));
			Assert.Equal(1, PlayerPrefs.GetInt("wasLive"));
			// After 4.2 s the attention sprite has changed from attention03A to attention01;
			// 130,1030 then opens the guide document.
			app.Do("wait 4.2");
			Assert.True(app.Shows("attention01"));
			app.Do("tap 130 1030");
			Assert.True(app.Logged("[url] OpenURL http://www.campaign.example/app/about/guide.pdf"));
			app.Do("tap 360 900");
			// Enter loads the entry scene first and the live scene a second later.
			Assert.Equal("entry", Host.LoadedScene);
			app.Do("wait 1");
			Assert.True(app.Logged("[scene] LoadLevel(live)"));
			Assert.Equal("live", Host.LoadedScene);
		}
	}

	[Fact]
	public void CountdownShowsTheTimeLeftAndEnterOpensTheProducts()
	{
		// The server clock starts 10 s before 20:00, so by the time the tab shows, between 5 and
		// 10 s are left.
		using (App app = new App(new DateTime(2014, 8, 3, 19, 59, 50)))
		{
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5");
			Assert.True(app.Shows("txtClosed"));
			TimeSpan left = Countdown(app);
			Assert.InRange(left.TotalSeconds, 5, 10);
			app.Do("wait 2.1");
			// 2.1 s of waiting must take 2 to 3 s off the countdown; Enter during the countdown
			// opens the products page, not the about page.
			Assert.InRange((left - Countdown(app)).TotalSeconds, 2, 3);
			app.ClearLog();
			app.Do("tap 360 900");
			Assert.Equal("entry", Host.LoadedScene);
			Assert.True(app.Logged("[webview] LoadURL http://www.campaign.example/app/products/index.html"));
			Assert.False(app.Logged("[webview] LoadURL http://www.campaign.example/app/about/index.html"));
		}
	}

	/// <summary>
	/// Reads the first "text: " line of the screen description as a TimeSpan, so the countdown must
	/// be the first text shown.
	/// </summary>
	static TimeSpan Countdown(App app)
	{
		string screen = app.Screen;
		int at = screen.IndexOf("text: ") + 6;
		return TimeSpan.Parse(screen.Substring(at, screen.IndexOf('\n', at) - at));
	}

	[Fact]
	public void WhenTheCountdownEndsTheLiveMenuChecksTheTimeAgain()
	{
		using (App app = new App(new DateTime(2014, 8, 3, 19, 59, 58)))
		{
			// The clock starts 2 s before 20:00, so the 3 s wait crosses it, and the tab must turn
			// to Enter without leaving the menu.
			Host.Paced = true;
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5");
			Assert.True(app.Shows("txtClosed"));
			app.Do("wait 3");
			Assert.True(app.Shows("btnEnter"));
			Assert.False(app.Shows("txtClosed"));
		}
	}

	// The campaign state from the server's time against the schedule in update.dat (803, 831, 20).
	[Theory]
	[InlineData("2014-07-01T12:00:00", false, 0)]
	[InlineData("2014-07-25T12:00:00", false, 0)]
	[InlineData("2014-08-03T20:00:00", true, 0)]
	[InlineData("2014-08-10T12:00:00", true, 1)]
	[InlineData("2014-09-01T00:00:00", true, 1)]
	public void CampaignStateDecidesEnterOrCountdown(string clock, bool enter, int wasLive)
	{
		// For example, the third case (20:00) gives Enter with wasLive still 0, the last two also
		// set wasLive to 1, and the first two give the countdown.
		using (App app = new App(DateTime.Parse(clock)))
		{
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5");
			Assert.Equal(enter, app.Shows("btnEnter"));
			Assert.Equal(!enter, app.Shows("txtClosed"));
			Assert.Equal(wasLive, PlayerPrefs.GetInt("wasLive"));
		}
	}

	[Fact]
	public void ExitDialogCancelReturnsToTheMenuAndOkToTheTitle()
	{
		using (App app = new App())
		{
			// 64,64 on the menu opens the exit dialog; Cancel (500,670) returns to the menu with
			// still just one web view controller, and OK (220,670) goes to the title (SceneID 4).
			app.Do("tap 360 640", "wait 0.5", "tap 64 64", "wait 0.5");
			Assert.Equal(5, app.SceneID);
			Assert.True(app.Shows("txtTitleBakc"));
			app.Do("tap 500 670", "wait 0.5");
			Assert.Equal(3, app.SceneID);
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(webViewController)));
			app.Do("tap 64 64", "wait 0.5", "tap 220 670", "wait 0.5");
			Assert.Equal(4, app.SceneID);
			Assert.NotNull(GameObject.Find("titlePlane(Clone)"));
			// After the screen changes size, the same tap coordinates must still reach the title
			// and the exit button.
			Host.SetScreen(1080, 1920);
			app.Do("tap 360 640", "wait 0.5", "tap 64 64", "wait 0.5");
			Assert.Equal(5, app.SceneID);
		}
	}

	[Theory]
	[InlineData("upd,0,0,0,0,720,1303,831,20", true)]
	[InlineData("upd,0,0,0,0,720,803,831", true)]
	[InlineData("upd,0,0,0,0,720,803,831,24", true)]
	[InlineData(null, false)]
	public void BadUpdateOrNoServerOpensTheErrorDialogWhoseOkGoesToTheTitle(string updateDat, bool server)
	{
		// The first three texts are ones the app must reject; with server false the proxy port was
		// bound once and closed, so nothing answers. Each case opens the error dialog (SceneID 6),
		// and its OK at 360,670 returns to the title.
		using (App app = new App(updateDat: updateDat, server: server))
		{
			app.Do("tap 360 640", "wait 0.5");
			Assert.Equal(6, app.SceneID);
			Assert.True(app.Shows("txtError"));
			app.Do("tap 360 670", "wait 0.5");
			Assert.Equal(4, app.SceneID);
		}
	}
}
