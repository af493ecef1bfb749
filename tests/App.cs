using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The app as the Player starts it, with the server stand-in on a free port.</summary>
public sealed class App : IDisposable
{
	public readonly CampaignServer Server;
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));

	/// <param name="clock">The server's clock in Japan; null: now.</param>
	/// <param name="updateDat">The text of update.dat; null: the server's own file.</param>
	/// <param name="server">false: no server answers.</param>
	public App(DateTime? clock = null, string updateDat = null, bool server = true)
	{
		Host.Reset();
		Host.Out = TextWriter.Null;
		smartar.CameraDevice.SeeMarker(false, default(smartar.Vector3), default(smartar.Quaternion));
		Host.SetDataPath(DataPath);
		string data = null;
		if (updateDat != null) File.WriteAllText(data = Path.Combine(DataPath, "update.dat"), "\uFEFF" + updateDat);
		int port;
		if (server) port = (Server = new CampaignServer(0, clock, data)).Port;
		else { TcpListener closed = new TcpListener(IPAddress.Loopback, 0); closed.Start(); port = ((IPEndPoint)closed.LocalEndpoint).Port; closed.Stop(); }
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Program.Start();
	}

	public App Do(params string[] commands)
	{
		foreach (string c in commands) Program.Execute(c);
		return this;
	}

	public int SceneID { get { return Main.GetComponent<UIManager_method>().sceneID; } }
	public GameObject Main { get { return GameObject.FindWithTag("main"); } }
	public liveManager Manager { get { return GameObject.FindWithTag("manager").GetComponent<liveManager>(); } }
	public string Screen { get { return Program.DescribeScreen(); } }
	public bool Shows(string sprite) { return Screen.Contains("=" + sprite + " "); }
	public bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }
	public void ClearLog() { Host.Log.Clear(); }

	/// <summary>Through the title into the menu, then to the live tab and Enter, into the live scene.</summary>
	public App ToLive()
	{
		Do("tap 360 640", "wait 0.5", "tap 540 1184", "wait 0.5", "tap 360 900", "wait 1");
		Assert.Equal("live", Host.LoadedScene);
		return this;
	}

	public void Dispose()
	{
		Host.Quit();
		if (Server != null) Server.Dispose();
		Directory.Delete(DataPath, true);
	}
}
