/*
 * Drives the app with scripted taps, waits and marker events to check photo mode. Photo mode
 * should open only while the marker is recognised, its colour and lyrics settings should change
 * the live show, and screenshots should be saved, previewed, shared and deleted. The second class
 * calls public script methods directly to check file IO, sound muting and going back a scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhotoTests
{
	/// <summary>
	/// Shared setup that goes live, brings the marker in, waits and taps into photo mode. Asserting
	/// scene 1 here makes a failed setup show up before the test's own checks, and returning the
	/// same App lets callers dispose it in their using block.
	/// </summary>
	static App InPhotoMode(App app)
	{
		app.ToLive().Do("marker in", "wait 41.2", "tap 600 96", "wait 1");
		Assert.Equal(1, app.SceneID);
		return app;
	}

	[Fact]
	public void PhotoModeOpensOnlyWhileTheMarkerIsRecognized()
	{
		using (App app = new App())
		{
			// With the marker lost for over a second, the photo tap is ignored and the scene stays
			// 0. Once the marker is back, the same tap opens photo mode at once.
			app.ToLive().Do("marker in", "wait 5", "marker out", "wait 1.1", "tap 600 96");
			Assert.Equal(0, app.SceneID);
			app.Do("marker in", "tap 600 96");
			Assert.Equal(1, app.SceneID);
			Assert.True(app.Manager.isPausing());
		}
	}

	[Fact]
	public void PhotoModeOpensWhenTheMarkerIsInViewAsTheLiveLoads()
	{
		using (App app = new App())
		{
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5", "marker in", "tap 360 900", "wait 6", "tap 600 96");
			Assert.Equal(1, app.SceneID);
		}
	}

	[Fact]
	public void ColourAndLyricsSettingsChangeTheShowAndBackResumesIt()
	{
		using (App app = InPhotoMode(new App()))
		{
			liveManager m = app.Manager;
			GameObject arise = GameObject.Find("fx_mikuArise(Clone)");
			app.Do("tap 360 250");
			// One tap on the colour row sets the three palettes to 2, 3 and 0. The particle effect
			// then uses colour 3 of palette B, both as its start colour and on every live
			// particle.
			Assert.Equal(new[] { 2, 3, 0 }, new[] { m.paletteID_A, m.paletteID_B, m.paletteID_C });
			Assert.True(app.Shows("iconEffect2") && app.Shows("num2"));
			Assert.Equal(liveManager.paletteB[3], arise.GetComponent<ParticleSystem>().startColor);
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
			int count = arise.GetComponent<ParticleSystem>().GetParticles(particles);
			Assert.True(count > 0 && particles.Take(count).All(p => p.color == liveManager.paletteB[3]));
			// Eight taps leave the stage palette at 7 and the ninth wraps it back to 0, after
			// which the wall ring and beam texture offsets are checked.
			for (int i = 0; i < 8; i++) app.Do("tap 360 410");
			Assert.Equal(7, m.paletteID_Stage);
			app.Do("tap 360 410");
			Assert.Equal(0, m.paletteID_Stage);
			Assert.True(app.Shows("iconStage0"));
			Renderer ring = GameObject.Find("mikuStage(Clone)").GetComponent<mikuStageScript>().wallRing_A.GetComponent<Renderer>();
			Assert.Equal(0.01220703f, ring.material.GetTextureOffset("_MainTex").x, 5);
			Assert.Equal(new Vector2(0, 0.2f), m.beamMat.GetTextureOffset("_MainTex"));
			app.Do("tap 360 570");
			Assert.Equal(0, m.paletteID_Cylume);
			Assert.True(app.Shows("iconLight0"));
			Assert.Contains("text: “自分”探し求めては彷徨っている", app.Screen);
			app.Do("tap 360 730");
			Assert.False(m.isLyrics);
			Assert.True(app.Shows("txtLYRICS_OFF") && app.Shows("iconLyricOFF"));
			Assert.DoesNotContain("自分", app.Screen);
			float t = m.masterTime;
			app.Do("tap 640 64", "wait 1");
			Assert.Equal(0, app.SceneID);
			Assert.True(m.masterTime > t);
		}
	}

	[Fact]
	public void ScreenshotIsWrittenPreviewedRegisteredSharedAndDeletedOnBack()
	{
		using (App app = InPhotoMode(new App()))
		{
			app.Do("tap 360 998", "wait 1");
			Assert.Equal(2, app.SceneID);
			// Single fails if no screenshot or more than one was written, and the name must end in
			// fourteen digits before .png.
			string png = Directory.GetFiles(app.DataPath, "screenshot_*.png").Single();
			Assert.Matches(@"screenshot_\d{14}\.png$", png);
			Texture preview = GameObject.FindWithTag("ssPreview").GetComponent<Renderer>().material.mainTexture;
			Assert.Equal(720, preview.width);
			Assert.Equal(1280, preview.height);
			Assert.True(GameObject.FindWithTag("ssPreview").transform.localScale.y > 0.5f);
			Assert.True(app.Logged("[log] register image: True"));
			Assert.True(File.Exists(Path.Combine(app.DataPath, "gallery", Path.GetFileName(png))));
			app.Do("tap 360 1098");
			Assert.True(app.Logged("[share] #digieye file://" + png));
			// Going back returns to photo mode and removes the written screenshot file.
			app.Do("tap 64 64", "wait 0.5");
			Assert.Equal(1, app.SceneID);
			Assert.False(File.Exists(png));
			Assert.Equal(string.Empty, app.Main.GetComponent<screenshotScript>().getLatestDataPath());
		}
	}

	[Fact]
	public void ExtraTextReachesTheCurrentActivity()
	{
		using (App app = new App())
		{
			// Runs intentScript's static constructor first, so its static setup has happened
			// before extraText is called.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(intentScript).TypeHandle);
			intentScript.extraText("#digieye", "file:///shot.png");
			Assert.True(app.Logged("[java] com.unity3d.player.UnityPlayer.currentActivity"));
			Assert.True(app.Logged("[log] uri:file:///shot.png"));
		}
	}
}

public class PublicCallTests
{
	[Fact]
	public void IOscriptRoundTripsLinesAndLeavesTheArrayWhenTheFileIsMissing()
	{
		using (App app = new App())
		{
			IOscript.saveFile("lines.txt", new[] { "first", "", "third" });
			string[] back = new string[3];
			IOscript.loadFile("lines.txt", ref back);
			Assert.Equal(new[] { "first", "", "third" }, back);
			string[] kept = { "a", "b" };
			IOscript.loadFile("missing.txt", ref kept);
			Assert.Equal(new[] { "a", "b" }, kept);
			Assert.True(app.Logged("[log] Std IOscript : file not found. " + Path.Combine(app.DataPath, "missing.txt")));
		}
	}

	[Fact]
	public void BackSceneLoadsThePreviousSceneAndMuteSoundStopsEffectsAtOnce()
	{
		using (App app = new App())
		{
			app.ToLive();
			soundScript sound = app.Main.GetComponent<soundScript>();
			sound.setBGM(0);
			sound.playSound(0);
			GameObject song = sound.playSound_position(5, 10f);
			app.Do("wait 0.1");
			// playSound_position starts the clip at 10 seconds, so after 0.1 s of play its time
			// should lie just above that.
			Assert.InRange(song.audio.time, 10f, 10.2f);
			sound.muteSound();
			app.Do("wait 0.1");
			// Shortly after muting, only BGM sound objects remain, and a second later none are
			// left.
			Assert.All(GameObject.FindGameObjectsWithTag("sound"), s => Assert.True(s.GetComponent<soundEntityScript>().isBGM));
			app.Do("wait 1");
			Assert.Empty(GameObject.FindGameObjectsWithTag("sound"));
			app.Main.GetComponent<sceneManager>().backScene();
			app.Do("wait 1");
			Assert.Equal("entry", Host.LoadedScene);
		}
	}
}
