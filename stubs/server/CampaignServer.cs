/*
 * Stand-in for the campaign's web server and the time CGI (not those servers). It listens on
 * 127.0.0.1 and answers any host by path: /app/update.dat from its data file, /cgi-bin/time with
 * the time in Japan as "Www Mmm dd hh:mm:ss yyyy JST" from its clock, anything else 404. The app
 * reaches it as its http proxy.
 *   --port N        the port (0, the default: a free one); the first line printed names it
 *   --clock TIME    the clock starts at this time in Japan (e.g. 2014-08-03T19:59:50) and runs on
 *   --data FILE     another update.dat
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class CampaignServer : IDisposable
{
	static readonly TimeSpan Japan = TimeSpan.FromHours(9);
	readonly TcpListener listener;
	readonly DateTime clockStart, startedAt = DateTime.UtcNow;
	readonly string dataFile;

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	/// <param name="clock">The time in Japan that the clock starts at; null: the real time.</param>
	public CampaignServer(int port, DateTime? clock, string dataFile)
	{
		clockStart = clock ?? DateTime.UtcNow + Japan;
		this.dataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, "update.dat");
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public DateTime Now { get { return clockStart + (DateTime.UtcNow - startedAt); } }

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try { Answer(stream); } catch (IOException) { }
			}
		}
	}

	void Answer(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string target = request.Length > 1 ? request[1] : "/";
		string path = Uri.TryCreate(target, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : target.Split('?')[0];
		byte[] body;
		string status = "200 OK";
		if (path == "/app/update.dat") body = File.ReadAllBytes(dataFile);
		else if (path == "/cgi-bin/time") body = Encoding.ASCII.GetBytes(Now.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture) + " JST\n");
		else { status = "404 Not Found"; body = Encoding.ASCII.GetBytes("not found\n"); }
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}

	public void Dispose() { listener.Stop(); }

	public static int Main(string[] args)
	{
		int port = 0;
		DateTime? clock = null;
		string data = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--clock") clock = DateTime.Parse(args[i + 1], CultureInfo.InvariantCulture);
			else if (args[i] == "--data") data = args[i + 1];
			else { Console.Error.WriteLine("usage: CampaignServer [--port N] [--clock TIME] [--data FILE]"); return 2; }
		}
		using (CampaignServer server = new CampaignServer(port, clock, data))
		{
			Console.WriteLine("listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}
}
