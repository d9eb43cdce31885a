/*
 * The Player, the start (Unity's player cannot be had here): it loads MenuScreen as Unity loads the
 * first scene, runs frames, and takes one command a line on standard input:
 * click PATH, down X Y, move X Y, up X Y, key escape, screen, quit.
 * After each command it runs frames until nothing is pending, a few seconds at most.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Engine.BuildScene = Scenes.Build;
		Application.LoadLevel("MenuScreen");
		RunFrames();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string[] words = line.Trim().Split(' ');
			switch (words[0])
			{
			case "click":
				Click(words[1]);
				break;
			case "down":
			case "move":
			case "up":
				Input.SetMouse(float.Parse(words[1]), float.Parse(words[2]), words[0] == "move" ? (bool?)null : words[0] == "down");
				break;
			case "key":
				Input.PressEscape();
				break;
			case "screen":
				foreach (GameObject g in Engine.objects)
					Console.WriteLine(Describe(g));
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command");
				break;
			}
			RunFrames();
		}
		if (!Engine.quit)
			Application.Quit();
	}

	static void RunFrames()
	{
		// Stops as soon as nothing is pending, else after 600 frames, sleeping 10 ms a frame only
		// while a coroutine waits on a web request.
		for (int i = 0; i < 600; i++)
		{
			Engine.Frame();
			if (!Engine.Pending)
				return;
			if (Engine.WaitingForNetwork)
				Thread.Sleep(10);
		}
	}

	static void Click(string path)
	{
		string[] names = path.Split('/');
		GameObject g = Engine.objects.FindLast(o => o.transform.parent == null && o.name == names[0]);
		for (int i = 1; i < names.Length && g != null; i++)
		{
			int index, k = 0;
			bool numbered = int.TryParse(names[i], out index);
			GameObject next = null;
			foreach (Transform child in g.transform)
				if (next == null && (numbered ? k++ == index : child.gameObject.name == names[i]))
					next = child.gameObject;
			g = next;
		}
		Button button = g == null ? null : g.GetComponent<Button>();
		if (button == null)
			Console.WriteLine("no button at " + path);
		else
		{
			try
			{
				// Invoking onClick directly, as here, skips the active and interactable checks
				// that Unity's Button makes when it is really clicked.
				button.onClick.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}
	}

	static string Describe(GameObject g)
	{
		string line = g.name;
		for (Transform t = g.transform.parent; t != null; t = t.parent)
			line = t.gameObject.name + "/" + line;
		foreach (Component c in g.GetComponents<Component>())
		{
			Text text = c as Text;
			Image image = c as Image;
			Animator animator = c as Animator;
			AudioSource audio = c as AudioSource;
			RectTransform r = c as RectTransform;
			if (text != null)
				line += " text=\"" + text.text + "\" " + text.color;
			if (image != null)
				line += " image=" + image.sprite + " " + image.color + (image.enabled ? "" : " off");
			if (audio != null)
				line += " audio=" + audio.clip + (audio.mute ? " muted" : "");
			if (animator != null && animator.lastTrigger != null)
				line += " anim=" + animator.lastTrigger;
			if (r != null && r.rect.width > 0)
			{
				Vector3 p = r.position;
				bool laidOut = r.offsetMax.x != r.offsetMin.x;
				float x = laidOut ? p.x - r.localPosition.x + r.offsetMin.x : p.x - r.rect.width / 2;
				float y = laidOut ? p.y - r.localPosition.y + r.offsetMin.y + Screen.height : p.y - r.rect.height / 2;
				line += string.Format(" rect=({0:0},{1:0},{2:0},{3:0})", x, y, r.rect.width, r.rect.height);
			}
		}
		return line;
	}
}
