using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

// Loaded into the Player by DOTNET_STARTUP_HOOKS: the only place that sets the stand-ins' test switches.
internal class StartupHook
{
	public static void Initialize()
	{
		string switches = Environment.GetEnvironmentVariable("GAME_TEST_SWITCHES") ?? string.Empty;
		Soomla.Store.StoreInventory.marketPays = switches.Contains("paid");
		DeveloperInterface.connected = !switches.Contains("offline");
		DeveloperInterface.available = !switches.Contains("novideo");
	}
}

// One player's phone: a working folder (its PlayerPrefs) and, when given a notification, the game server stand-in.
public class Phone : IDisposable
{
	static string bin = AppContext.BaseDirectory;
	public readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
	readonly Process server;
	readonly int port;
	public string switches = string.Empty;

	public Phone(string notification = "")
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = Start("GameServer.dll", port + " \"" + notification + "\"");
		server.StandardOutput.ReadLine();
	}

	Process Start(string dll, string args)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(bin, dll) + "\" " + args)
		{
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		info.Environment["http_proxy"] = "http://127.0.0.1:" + port;
		if (dll == "Player.dll")
			info.Environment["DOTNET_STARTUP_HOOKS"] = Path.Combine(bin, "Tests.dll");
		info.Environment["GAME_TEST_SWITCHES"] = switches;
		return Process.Start(info);
	}

	// Starts the game, types the commands and quit, and returns all that the Player printed.
	public string Play(params string[] commands)
	{
		Process player = Start("Player.dll", string.Empty);
		foreach (string command in commands)
			player.StandardInput.WriteLine(command);
		player.StandardInput.WriteLine("quit");
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		return output;
	}

	// The saved PlayerPrefs, one "key\tvalue" a line.
	public string Prefs
	{
		get { return File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")); }
		set { File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), value); }
	}

	public string ServerLog()
	{
		server.Kill();
		return server.StandardOutput.ReadToEnd();
	}

	public void Dispose()
	{
		if (!server.HasExited)
			server.Kill();
		Directory.Delete(folder, true);
	}

	// What the Player printed after the n-th command that starts so (counted from 0; -1 is the last).
	public static string After(string output, string command, int n = -1)
	{
		string[] parts = output.Split("\n> " + command);
		return parts[n < 0 ? parts.Length + n : n + 1].Split("\n> ")[0];
	}

	// The value shown on the object at path in a screen listing, e.g. Shown(s, "MenuScreen/Hint") is "7".
	public static string Shown(string screen, string path)
	{
		Match m = Regex.Match(screen, "^" + Regex.Escape(path) + " text=\"([^\"]*)\"", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	public static string[] Level(string world, int pack, int level)
	{
		return File.ReadAllLines(Path.Combine(bin, "Resources", world, "pack" + pack.ToString("00") + ".txt"))[level].Split('-');
	}

	// The mouse commands that drag through the given cells of a table of the given length.
	public static string[] Drag(IList<int> cells, int length)
	{
		float size = 400f / length;
		List<string> commands = new List<string>();
		for (int i = 0; i < cells.Count; i++)
		{
			string at = (cells[i] % length * size + size / 2) + " " + (800 - 64 - cells[i] / length * size - size / 2);
			commands.Add((i == 0 ? "down " : "move ") + at);
			if (i == cells.Count - 1)
				commands.Add("up " + at);
		}
		return commands.ToArray();
	}

	// The mouse commands that spell every answer of the level, or only the first count of them.
	public static string[] Solve(string world, int pack, int level, int count = 99)
	{
		string[] line = Level(world, pack, level);
		int length = (int)Math.Sqrt(line[0].Length);
		return Paths(line[0], line[1].Split(' ')).Take(count).SelectMany(p => Drag(p, length)).ToArray();
	}

	// A path of neighbouring cells for each answer, no cell used twice; null when there is none.
	public static List<int[]> Paths(string table, string[] answers)
	{
		return Paths(table, answers, 0, new bool[table.Length]);
	}

	static List<int[]> Paths(string table, string[] answers, int a, bool[] used)
	{
		if (a == answers.Length)
			return new List<int[]>();
		int length = (int)Math.Sqrt(table.Length);
		foreach (int[] path in Spell(table, length, answers[a], new List<int>(), used))
		{
			List<int[]> rest = Paths(table, answers, a + 1, used);
			if (rest != null)
			{
				rest.Insert(0, path);
				return rest;
			}
		}
		return null;
	}

	// Each way of spelling word on from the cells in path; the cells of a yielded path stay marked used.
	static IEnumerable<int[]> Spell(string table, int length, string word, List<int> path, bool[] used)
	{
		if (path.Count == word.Length)
		{
			yield return path.ToArray();
			yield break;
		}
		for (int cell = 0; cell < table.Length; cell++)
		{
			int last = path.Count == 0 ? cell : path[path.Count - 1];
			bool near = Math.Abs(cell % length - last % length) <= 1 && Math.Abs(cell / length - last / length) <= 1;
			if (used[cell] || !near || table[cell] != word[path.Count])
				continue;
			used[cell] = true;
			path.Add(cell);
			foreach (int[] found in Spell(table, length, word, path, used))
				yield return found;
			path.RemoveAt(path.Count - 1);
			used[cell] = false;
		}
	}
}
