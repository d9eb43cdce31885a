/*
 * Engine stand-in (Unity cannot be had here): the application, saved settings, resources, sound,
 * animation, the web request and the phone. PlayerPrefs live in PlayerPrefs.txt in the working
 * folder, which is also the persistent data path; Resources are read from the folder beside this
 * library; sound and the phone's intents are printed; WWW is a GET through HttpClient, which
 * follows http_proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		static string screenshot;

		public static string dataPath
		{
			get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
		}

		public static string persistentDataPath
		{
			// The working folder, unlike Unity's per-application data folder.
			get { return Directory.GetCurrentDirectory(); }
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.LoadLevel(name, true);
		}

		/// <summary>
		/// Quit does not save PlayerPrefs, unlike Unity, which writes them to disk on quitting;
		/// values reach PlayerPrefs.txt only through Save.
		/// </summary>
		public static void Quit()
		{
			foreach (GameObject g in Engine.objects.ToArray())
				Engine.SendMessage(g, "OnApplicationQuit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address; Unity would open it in the browser.
			Debug.Log("OpenURL " + url);
		}

		// As on the phone, a bare name is taken in the persistent data path and the file is written at
		// the end of the frame. There is no renderer: the screenshot is a blank 1x1 placeholder PNG.
		public static void CaptureScreenshot(string filename)
		{
			screenshot = Path.Combine(persistentDataPath, filename);
			Debug.Log("CaptureScreenshot " + screenshot);
		}

		internal static void EndOfFrame()
		{
			if (screenshot == null)
				return;
			File.WriteAllBytes(screenshot, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
			screenshot = null;
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return HasKey(key) ? int.Parse(Values[key]) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public static class Resources
	{
		static string folder = Path.Combine(Application.dataPath, "Resources");

		public static Object Load(string path)
		{
			// Every path is read as a text file with a .txt extension; a missing file throws,
			// unlike Unity, which returns null.
			return new TextAsset { name = path, text = File.ReadAllText(Path.Combine(folder, path + ".txt")) };
		}

		public static T[] LoadAll<T>(string path) where T : Sprite
		{
			// A missing folder throws, unlike Unity, which returns an empty array; each file
			// becomes a Sprite named after it.
			string[] files = Directory.GetFiles(Path.Combine(folder, path));
			Array.Sort(files, string.CompareOrdinal);
			return files.Select(f => (T)new Sprite(Path.GetFileNameWithoutExtension(f))).ToArray();
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip c)
		{
			if (!mute)
				Debug.Log("Sound " + c);
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		Dictionary<string, string> events = new Dictionary<string, string>();

		public void AddEvent(string trigger, string method)
		{
			events[trigger] = method;
		}

		public void SetTrigger(string trigger)
		{
			lastTrigger = trigger;
			string method;
			if (events.TryGetValue(trigger, out method))
				Engine.Schedule(() => Engine.SendMessage(gameObject, method));
		}
	}

	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		Task<HttpResponseMessage> request;

		public WWW(string url)
		{
			request = client.GetAsync(url);
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get
			{
				if (request.IsFaulted || request.IsCanceled)
					return request.Exception == null ? "timed out" : request.Exception.GetBaseException().Message;
				if (!request.Result.IsSuccessStatusCode)
					return request.Result.StatusCode.ToString();
				return null;
			}
		}

		public string data
		{
			get { return request.Result.Content.ReadAsStringAsync().Result; }
		}
	}

	public class AndroidJavaObject
	{
		protected string type;
		object[] args;
		List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			type = className;
			this.args = args;
		}

		public void Call(string method, params object[] args)
		{
			Call<object>(method, args);
		}

		public T Call<T>(string method, params object[] args)
		{
			if (method == "startActivity")
				Debug.Log("startActivity " + args[0]);
			string call = method + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			if (type == "java.io.File" && method == "exists")
				return (T)(object)File.Exists((string)this.args[0]);
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				AndroidJavaObject result = new AndroidJavaObject(type);
				result.calls.Add(call);
				return (T)(object)result;
			}
			return default(T);
		}

		public T GetStatic<T>(string field)
		{
			object value = typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(type + "." + field);
			return (T)value;
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			return Call<T>(method, args);
		}

		public override string ToString()
		{
			return type + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : "") + (" " + string.Join(" ", calls)).TrimEnd();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
