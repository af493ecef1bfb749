/*
 * The host's part: starts the app on its entry scene, runs the player loop and reads commands on
 * standard input, one a line, until "quit" or the end of input:
 *   tap X Y      a one-frame touch at X, Y in 720 x 1280 reference pixels (origin top left)
 *   wait S       run S seconds of frames, 60 a second of real time
 *   marker in    the stand-in camera starts seeing the AR marker; "marker out" stops it
 *   screen       print what is on screen
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Paced = true;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Execute(line)) { }
		Host.Quit();
		return 0;
	}

	public static void Start()
	{
		Scenes.Register();
		Host.LoadScene("entry");
		Host.Frame();
	}

	/// <summary>Runs one command; false on "quit".</summary>
	public static bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "tap":
				Host.Touch(Number(w[1]) * Screen.width / 720f, Screen.height - Number(w[2]) * Screen.height / 1280f);
				Host.Frame();
				Host.Frame();
				break;
			case "wait":
				Host.Run(Number(w[1]));
				break;
			case "marker":
				smartar.CameraDevice.SeeMarker(w.Length > 1 && w[1] == "in", new smartar.Vector3 { z_ = 0.3f }, new smartar.Quaternion { w_ = 1 });
				Host.Frame();
				break;
			case "screen":
				Console.Write(DescribeScreen());
				break;
			default:
				Console.WriteLine("commands: tap X Y, wait S, marker in, marker out, screen, quit");
				break;
		}
		return true;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static string DescribeScreen()
	{
		StringBuilder sb = new StringBuilder();
		GameObject main = GameObject.FindWithTag("main");
		sb.AppendLine("scene: " + Host.LoadedScene + ", sceneID " + main.GetComponent<UIManager_method>().sceneID);
		foreach (GameObject ui in GameObject.FindGameObjectsWithTag("ui"))
		{
			Vector3 p = ui.transform.position;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "sprite {0} at ({1:F0}, {2:F0}) scale {3:F2}", SpriteName(main.GetComponent<SpriteScript>(), ui),
				p.x / SpriteScript.widthScale * SpriteScript.widthScreen + SpriteScript.widthScreen / 2,
				SpriteScript.heightScreen / 2 - (p.y - SpriteScript.uiCamY) / SpriteScript.heightScale * SpriteScript.heightScreen, ui.transform.localScale.x));
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			sb.AppendLine("text: " + text.text.Replace("\n", " / "));
		GameObject manager = GameObject.FindWithTag("manager");
		if (manager != null)
		{
			liveManager m = manager.GetComponent<liveManager>();
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "masterTime {0:F2}, pausing {1}, recognized {2}, palette A {3} B {4} C {5} stage {6} light {7}, lyrics {8}",
				m.masterTime, m.isPausing(), m.isRecognized, m.paletteID_A, m.paletteID_B, m.paletteID_C, m.paletteID_Stage, m.paletteID_Cylume, m.isLyrics));
		}
		return sb.ToString();
	}

	// A sprite is named by its atlas region (the uiName given to addUI) and, while listed, its key.
	static string SpriteName(SpriteScript spr, GameObject ui)
	{
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		float[] uv = (float[])typeof(SpriteScript).GetField("uvBuffer", flags).GetValue(null);
		Hashtable ids = (Hashtable)typeof(SpriteScript).GetField("idTable", flags).GetValue(spr);
		Hashtable keys = (Hashtable)typeof(SpriteScript).GetField("lstSprite", flags).GetValue(spr);
		Vector2 corner = ui.GetComponent<MeshFilter>().sharedMesh.uv[1];
		string name = ids.Keys.Cast<string>().Where(k => uv[(int)ids[k] * 8] == corner.x && uv[(int)ids[k] * 8 + 1] == corner.y).OrderBy(k => k.Length).FirstOrDefault();
		string key = keys.Keys.Cast<string>().FirstOrDefault(k => ReferenceEquals(keys[k], ui));
		return key == null ? name : key + "=" + name;
	}
}
