/*
 * Engine stand-in (Unity cannot be had here): the player loop that Unity runs and the Player drives.
 * A frame calls Start for behaviours not yet started, then Update, resumes coroutines (from the frame
 * after their start), fires the animation events that are due, lets layout groups place their
 * children, carries out a pending level load, applies deferred Destroy calls and writes a pending
 * screenshot. An exception in a callback is logged and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> BuildScene;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static int prefabDepth, loading, frame;
		internal static bool moved;
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static Dictionary<IEnumerator, int> startFrame = new Dictionary<IEnumerator, int>();
		static List<KeyValuePair<int, Action>> events = new List<KeyValuePair<int, Action>>();
		static string pendingLevel;
		static bool pendingAdditive, wasMoved;

		public static GameObject Prefab(Func<GameObject> build)
		{
			prefabDepth++;
			try { return build(); }
			finally { prefabDepth--; }
		}

		internal static void Awake(Component c, bool now)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			behaviours.Add(b);
			if (now)
				Call(b, "Awake");
			else
				toAwake.Add(b);
		}

		internal static void Load(GameObject g)
		{
			objects.Add(g);
			foreach (Component c in g.components)
				Awake(c, false);
			foreach (Transform child in g.transform)
				Load(child.gameObject);
			if (loading == 0)
				AwakeAll();
		}

		static void AwakeAll()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(toAwake);
			toAwake.Clear();
			foreach (MonoBehaviour b in list)
				Call(b, "Awake");
		}

		public static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null || c.destroyed)
				return;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void SendMessage(GameObject g, string method)
		{
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
				Call(b, method);
		}

		internal static void Schedule(Action action)
		{
			// Animation events fire on the frame after their trigger, not at a keyframe time as in
			// Unity.
			events.Add(new KeyValuePair<int, Action>(frame + 1, action));
		}

		internal static void LoadLevel(string name, bool additive)
		{
			pendingLevel = name;
			pendingAdditive = additive;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
				startFrame[routine] = frame;
			}
		}

		static bool Waiting(IEnumerator routine)
		{
			WWW www = routine.Current as WWW;
			return www != null && !www.isDone;
		}

		public static bool Pending
		{
			get
			{
				return coroutines.Count > 0 || events.Count > 0 || pendingLevel != null || toDestroy.Count > 0 || wasMoved
					|| behaviours.Exists(b => !b.started);
			}
		}

		public static bool WaitingForNetwork
		{
			get { return coroutines.Exists(c => Waiting(c.Value)); }
		}

		public static void Frame()
		{
			moved = false;
			List<MonoBehaviour> fresh;
			// Start runs here even for disabled behaviours, unlike Unity, which waits until a
			// behaviour is enabled.
			while ((fresh = behaviours.FindAll(b => !b.started)).Count > 0)
			{
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled)
					Call(b, "Update");
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
			{
				// Only a WWW in progress holds a coroutine back; any other yielded value, such as
				// WaitForSeconds, resumes it on the next frame, unlike Unity.
				if (Waiting(c.Value) || startFrame[c.Value] == frame)
					continue;
				bool running = false;
				try
				{
					running = !c.Key.destroyed && c.Value.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
				}
				if (!running)
				{
					coroutines.Remove(c);
					startFrame.Remove(c.Value);
				}
			}
			foreach (KeyValuePair<int, Action> e in events.ToArray())
			{
				if (e.Key <= frame)
				{
					events.Remove(e);
					e.Value();
				}
			}
			foreach (GameObject g in objects.ToArray())
				foreach (UI.LayoutGroup l in g.GetComponents<UI.LayoutGroup>())
					l.Place();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				if (!pendingAdditive)
				{
					foreach (GameObject g in objects.ToArray())
						if (g.transform.parent == null && !g.keep)
							Remove(g);
					Application.loadedLevelName = level;
				}
				loading++;
				BuildScene(level);
				loading--;
				AwakeAll();
			}
			foreach (Object o in toDestroy.ToArray())
				if (o is GameObject)
					Remove((GameObject)o);
			toDestroy.Clear();
			Application.EndOfFrame();
			Input.escape = Input.down = Input.up = false;
			wasMoved = moved;
			frame++;
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				behaviours.Remove(c as MonoBehaviour);
			}
			foreach (Transform child in g.transform)
				Remove(child.gameObject);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}
	}
}
