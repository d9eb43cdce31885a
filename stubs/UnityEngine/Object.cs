/*
 * Engine stand-in (Unity cannot be had here): the object model. GameObjects hold components and a
 * RectTransform; a loaded object is one that Engine keeps in its scene list. Instantiate copies a
 * prefab and points the copy's references inside the prefab at their copies, as Unity does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object o)
		{
			if (o != null)
				Engine.toDestroy.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.Root().gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.objects)
				found.AddRange(g.GetComponents<T>());
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, because a component passed in fails this cast;
			// Unity instead clones the component's whole GameObject and returns the copied
			// component.
			GameObject copy = ((GameObject)(Object)original).Copy(map);
			foreach (Object o in map.Values)
			{
				for (Type t = o.GetType(); t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object;
						if (v != null && map.ContainsKey(v))
							f.SetValue(o, map[v]);
					}
				}
			}
			copy.name += "(Clone)";
			Engine.Load(copy);
			return (T)(Object)copy;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			// Every new object starts with a RectTransform at index 0, which the transform
			// property reads; Unity gives a plain Transform.
			AddComponent<RectTransform>();
			if (Engine.prefabDepth == 0)
				Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Engine.prefabDepth == 0)
				Engine.Awake(c, Engine.loading == 0);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			T[] all = GetComponents<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.name == name);
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject g = (GameObject)Clone();
			map[this] = g;
			g.components = new List<Component>();
			foreach (Component c in components)
			{
				Component cc = (Component)c.Clone();
				map[c] = cc;
				cc.Cloned();
				g.components.Add(cc);
			}
			g.transform.children = new List<Transform>();
			foreach (Transform child in transform)
			{
				GameObject childCopy = child.gameObject.Copy(map);
				childCopy.transform.parent = g.transform;
				g.transform.children.Add(childCopy.transform);
			}
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() != null)
					return t.GetComponent<T>();
			return null;
		}

		internal virtual void Cloned()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 local;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return local; }
			set { Engine.moved |= value != local; local = value; }
		}

		public Vector3 position
		{
			// Only adds the parents' offsets and ignores scale and rotation, which Unity's world
			// position applies.
			get { return parent == null ? local : parent.position + local; }
		}

		/// <summary>
		/// worldPositionStays is ignored, so the local position is kept even where Unity would
		/// adjust it; a null parent throws, where Unity detaches the object.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = p;
			p.children.Add(this);
		}

		internal Transform Root()
		{
			return parent == null ? this : parent.Root();
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
		public Vector2 offsetMin, offsetMax, sizeDelta;
	}
}
