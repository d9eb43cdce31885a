/*
 * Stand-in for the game's web server (it cannot be had here). Arguments: PORT [KEY*URL].
 * GET /api/values?vdata=... prints the progress report and answers the notification KEY*URL, or
 * nothing; GET /api/sellvalues?sdata=... prints the sale report and answers "ok". The game reaches
 * it as its proxy (http_proxy), so requests come with the game's full URL.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class Program
{
	public static void Main(string[] args)
	{
		string notification = args.Length > 1 ? args[1] : string.Empty;
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("listening on " + listener.LocalEndpoint);
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream);
				string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				Uri uri = new Uri(new Uri("http://localhost"), request.Length > 1 ? request[1] : "/");
				string query = Uri.UnescapeDataString(uri.Query.TrimStart('?'));
				string status = "200 OK", body = string.Empty;
				if (uri.AbsolutePath == "/api/values")
				{
					body = notification;
				}
				else if (uri.AbsolutePath == "/api/sellvalues")
				{
					body = "ok";
				}
				else
				{
					status = "404 Not Found";
				}
				Console.WriteLine(uri.AbsolutePath + " " + query);
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write(Encoding.ASCII.GetBytes(head));
				stream.Write(bytes);
			}
		}
	}
}
