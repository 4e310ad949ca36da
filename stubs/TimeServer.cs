// Stand-in for the game's time server (not here): answers every GET with the current time,
// {"status":true,"time":<seconds since 1970-01-01>}, the form WebDataModel.TimestampModel reads.
// For a host run: dotnet run --file stubs/TimeServer.cs [PORT] (8765 by default, the port of the settings asset's timeStampUrl).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class TimeServer
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 8765);
		Thread.Sleep(Timeout.Infinite);
	}

	// Port 0 takes a free one; the listener's prefix is the address.
	public static HttpListener Start(int port)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		var listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		Console.WriteLine("time server: http://localhost:" + port + "/");
		Task.Run(() =>
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string answer = "{\"status\":true,\"time\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}";
				Console.WriteLine("time server: " + answer);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		return listener;
	}
}
