using System.Linq;
using UnityEngine;
using Xunit;

public class LiveTests
{
	static GameObject ArParent { get { return GameObject.Find("arParent"); } }

	[Fact]
	public void WithTheMarkerInTheShowRunsItsTimeline()
	{
		// Times below count from "marker in": the waits add up to 0.5, 7.5, 30.5, 34.5, 37.5, 59.5
		// and 93.5 seconds, and each check belongs to that point in the show.
		using (App app = new App())
		{
			app.ToLive();
			Assert.True(app.Shows("lblGuid"));
			// The trigger's renderer is off before the marker is seen and on half a second after,
			// which ties its visibility to recognition.
			Assert.False(GameObject.Find("trigger").GetComponent<Renderer>().enabled);
			app.Do("marker in", "wait 0.5");
			Assert.True(GameObject.Find("trigger").GetComponent<Renderer>().enabled);
			Assert.True(app.Shows("titleLogo"));
			Assert.Contains("text: FPS: 60.00", app.Screen);
			Assert.True(app.Logged("[sound] play title jingle"));
			Assert.NotNull(GameObject.Find("miku(Clone)"));
			app.Do("wait 7");
			Assert.True(app.Logged("[sound] play shake"));
			Assert.True(app.Logged("[sound] play blink"));
			Assert.True(app.Logged("[sound] play song"));
			app.Do("wait 23");
			GameObject beat = GameObject.Find("fx_beatA(Clone)");
			Assert.Same(ArParent.transform, beat.transform.parent);
			// At 30.5 s the beat effect must sit under arParent and take the second colour of
			// paletteA; by 34.5 s it is gone.
			Assert.Equal(liveManager.paletteA[1], beat.GetComponent<ParticleSystem>().startColor);
			Assert.Contains("text: 君はヒューマン / crowdの波に流されず", app.Screen);
			app.Do("wait 4");
			Assert.Null(GameObject.Find("fx_beatA(Clone)"));
			app.Do("wait 3");
			GameObject stage = GameObject.Find("mikuStage(Clone)");
			// Expected offset: 0.01220703 + 0.0390625 × 7 = 0.28564453, compared to 5 decimal
			// places.
			Assert.Equal(0.01220703f + 0.0390625f * 7, stage.GetComponent<mikuStageScript>().floorRing_Inner.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 5);
			app.Do("wait 22");
			Assert.NotNull(GameObject.Find("Arena(Clone)"));
			app.Do("wait 34");
			Assert.NotNull(GameObject.Find("thankyou(Clone)"));
			Assert.Null(GameObject.Find("miku(Clone)"));
			Assert.Equal(1, PlayerPrefs.GetInt("wasLive"));
		}
	}

	[Fact]
	public void WithTheMarkerOutTheShowPauses()
	{
		using (App app = new App())
		{
			// The marker leaves at 31 s, while fx_beatA exists (see the first test), so its paused
			// particles can be checked; 1.1 s of waiting lets the pause take hold.
			app.ToLive().Do("marker in", "wait 31", "marker out", "wait 1.1");
			liveManager m = app.Manager;
			float t = m.masterTime;
			Assert.True(m.isPausing());
			Assert.False(m.isRecognized);
			Assert.True(app.Shows("lblGuid"));
			Assert.True(app.Logged("[sound] pause song"));
			Assert.Equal(0, GameObject.Find("miku(Clone)").GetComponent<Animator>().speed);
			Assert.True(GameObject.Find("fx_beatA(Clone)").GetComponent<ParticleSystem>().isPaused);
			app.Do("wait 2");
			// masterTime must not move while paused, and must advance again within a second of the
			// marker's return.
			Assert.Equal(t, m.masterTime);
			app.Do("marker in", "wait 1");
			Assert.True(m.masterTime > t);
			Assert.False(app.Shows("lblGuid"));
			Assert.Equal(1, GameObject.Find("miku(Clone)").GetComponent<Animator>().speed);
		}
	}

	[Theory]
	[InlineData(1040, "live", -1)]
	[InlineData(876, "entry", 1)]
	[InlineData(1150, "entry", 2)]
	public void TheLiveEndMenuReplaysOrReturnsToTheMenu(int y, string scene, int menu)
	{
		using (App app = new App())
		{
			// 96.5 s after the marker is seen the show has reached its end menu (SceneID 7); y
			// picks the button: 1040 replays in place, 876 and 1150 go back to the entry scene on
			// menu page 1 or 2.
			app.ToLive().Do("marker in", "wait 96.5");
			Assert.Equal(7, app.SceneID);
			Assert.NotNull(GameObject.Find("liveEnd(Clone)"));
			app.Do("tap 360 " + y, "wait 1");
			Assert.Equal(scene, Host.LoadedScene);
			if (menu < 0)
			{
				// A replay stays in the live scene with masterTime restarted near zero.
				Assert.Equal(0, app.SceneID);
				Assert.InRange(app.Manager.masterTime, 0f, 1f);
				return;
			}
			app.Do("wait 0.5");
			Assert.Equal(3, app.SceneID);
			Assert.Equal(menu == 2, app.Shows("btnEnter"));
			// Only page 1 ends on the products page, and only page 2 shows Enter.
			Assert.Equal(menu == 1, Host.Log.Last(l => l.StartsWith("[webview] LoadURL")).EndsWith("products/index.html"));
		}
	}

	[Fact]
	public void ExitInTheLiveAsksFirstCancelResumesAndOkReturnsToTheMenu()
	{
		using (App app = new App())
		{
			// A tap at 96,96 ten seconds into the show opens the exit dialog (SceneID 5), which
			// freezes masterTime; 500,670 cancels and the show resumes, and 220,670 accepts and
			// leads to the entry scene's menu (SceneID 3).
			app.ToLive().Do("marker in", "wait 10", "tap 96 96");
			Assert.Equal(5, app.SceneID);
			Assert.True(app.Shows("txtMenuBack"));
			float t = app.Manager.masterTime;
			app.Do("wait 1");
			Assert.Equal(t, app.Manager.masterTime);
			app.Do("tap 500 670", "wait 1");
			Assert.Equal(0, app.SceneID);
			Assert.True(app.Manager.masterTime > t);
			app.Do("tap 96 96", "tap 220 670", "wait 1.5");
			Assert.Equal("entry", Host.LoadedScene);
			Assert.Equal(3, app.SceneID);
		}
	}
}

public class RecognitionTests
{
	[Fact]
	public void TheControllerReportsTheMarkerForItsTargetsOnlyAndTheEffectorPlacesTheTarget()
	{
		using (App app = new App())
		{
			app.ToLive().Do("marker in");
			SmartARController controller = GameObject.Find("SmartAR Camera").GetComponent<SmartARController>();
			smartar.RecognitionResult result = new smartar.RecognitionResult();
			// Both the empty id and Scenes.MarkerId report recognition with 0 returned; an id with
			// no target returns the nonzero code and no recognition.
			Assert.Equal(0, controller.GetResult("", ref result));
			Assert.True(result.isRecognized_);
			Assert.Equal(0, controller.GetResult(Scenes.MarkerId, ref result));
			Assert.True(result.isRecognized_);
			Assert.Equal(0.3f, result.position_.z_);
			Assert.Equal(-2138308603, controller.GetResult("unknown", ref result));
			Assert.False(result.isRecognized_);
			// The effector must have moved the SmartAR Target to y 90, within 3 decimal places.
			Assert.Equal(90f, GameObject.Find("SmartAR Target").transform.position.y, 3);
			ulong frames = controller.cameraFrameCount_;
			app.Do("wait 1", "marker out");
			// Across "wait 1" and "marker out" the controller must count exactly 61 more camera
			// frames.
			Assert.Equal(frames + 61, controller.cameraFrameCount_);
			Assert.Equal(0, controller.GetResult(Scenes.MarkerId, ref result));
			Assert.False(result.isRecognized_);
		}
	}

	[Fact]
	public void SettingsChangedThroughTheirPropertiesReachTheRecognizerAndTheCamera()
	{
		using (App app = new App())
		{
			app.Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5", "tap 360 900");
			// Frames are stepped one at a time, at most 120, instead of a fixed wait, until the
			// live scene has loaded.
			for (int i = 0; i < 120 && Host.LoadedScene != "live"; i++) Host.Frame();
			Assert.Equal("live", Host.LoadedScene);
			SmartARController controller = GameObject.Find("SmartAR Camera").GetComponent<SmartARController>();
			SmartARController.CameraDeviceSettings camera = controller.cameraDeviceSettings_;
			camera.focusMode = smartar.FocusMode.FOCUS_MODE_FIXED;
			// Each settings value is read, changed and written back through its property; the
			// recognizer's count must change at once, the camera's focus mode only after 0.1 s of
			// frames.
			controller.cameraDeviceSettings_ = camera;
			SmartARController.RecognizerSettings settings = controller.recognizerSettings_;
			settings.maxTargetsPerFrame = 3;
			controller.recognizerSettings_ = settings;
			Assert.Equal(3, controller.recognizer_.maxTargetsPerFrame_);
			app.Do("wait 0.1");
			Assert.Equal(smartar.FocusMode.FOCUS_MODE_FIXED, controller.cameraDevice_.focusMode_);
		}
	}
}
