// Stand-in for the Unity engine's object model: objects, game objects, components, scripts and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name = "";

		public virtual string name { get { return object_name; } set { object_name = value; } }

		static bool is_null(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return is_null(a) ? is_null(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// The game only copies game objects.
		public static Object Instantiate(Object original) { return Cloner.clone((GameObject)original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		// Removes the game object at once (Unity waits for the end of the frame); the game only destroys game objects.
		public static void Destroy(Object obj)
		{
			if (is_null(obj)) return;
			GameObject go = (GameObject)obj;
			go.transform.detach();
			EngineLoop.destroy_tree(go);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool is_asset;		// a Resources template: never live
		internal bool building;		// a clone under construction: not live yet
		internal bool active_self = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every game object here gets a RectTransform, unlike Unity, where a new GameObject
			// gets a plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// Live: not destroyed, active in the hierarchy and not part of a template; only live scripts get messages.
		internal bool is_live()
		{
			if (destroyed) return false;
			for (Transform t = transform; t != null; t = t.parent)
				if (!t.gameObject.active_self || t.gameObject.is_asset || t.gameObject.building) return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			EngineLoop.refresh(this);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in all)
				if (go.name == name && go.is_live()) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = attach(componentType);
			// Public object-reference fields are filled with new blank child objects and
			// components, unlike Unity, where AddComponent leaves object references null.
			Autofill.fill(c);
			EngineLoop.refresh(this);
			return c;
		}

		internal Component attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) EngineLoop.scripts.Add(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		// The components of go and its active children (inactive ones are left out).
		internal static void collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T t) found.Add(t);
			foreach (Transform child in go.transform.children)
				collect(child.gameObject, found);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			GameObject.collect(gameObject, found);
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool is_enabled = true;

		public bool enabled
		{
			get { return is_enabled; }
			set
			{
				if (is_enabled == value) return;
				is_enabled = value;
				if (this is MonoBehaviour mb) EngineLoop.refresh_one(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enable_sent;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			EngineLoop.coroutines.Add(co);
			co.step();
			return co;
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add(new EngineLoop.Pending { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName);
		}
	}

	public class Transform : Component
	{
		Transform parent_t;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent { get { return parent_t; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// The local position is kept.
		public void SetParent(Transform parent)
		{
			detach();
			parent_t = parent;
			if (parent != null) parent.children.Add(this);
			EngineLoop.refresh(gameObject);
		}

		internal void detach()
		{
			if (parent_t != null) parent_t.children.Remove(this);
			parent_t = null;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// Only the height comes from sizeDelta, and the width and position stay zero, unlike
		/// Unity, which works the rect out from the anchors and the parent's size.
		/// </summary>
		public Rect rect { get { return new Rect { height = sizeDelta.y }; } }
	}

	// A running coroutine: each value it yields (the game yields null, numbers and a WWW) waits a frame.
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int last_frame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool ready()
		{
			return EngineLoop.frame > last_frame;
		}

		internal void step()
		{
			last_frame = EngineLoop.frame;
			if (!routine.MoveNext()) EngineLoop.coroutines.Remove(this);
		}
	}

	// Fills a new component's public Object, list and string fields the way a blank scene object would be deserialized.
	// A [HideInInspector] field cannot be set in a scene, so it stays null.
	static class Autofill
	{
		static readonly HashSet<Type> filling = new HashSet<Type>();

		internal static void fill(Component c)
		{
			Type type = c.GetType();
			if (type.Assembly == typeof(Object).Assembly) return;
			bool added = filling.Add(type);
			try
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector))) continue;
					if (f.GetValue(c) != null) continue;
					object v = blank(f.FieldType, f.Name, c.gameObject);
					if (v != null) f.SetValue(c, v);
				}
			}
			finally
			{
				if (added) filling.Remove(type);
			}
		}

		static object blank(Type t, string name, GameObject owner)
		{
			if (t == typeof(string)) return "";
			if (t == typeof(GameObject)) return child(owner, name);
			if (t == typeof(Sprite)) return new Sprite { name = name };
			if (t.IsAssignableFrom(typeof(RectTransform))) return child(owner, name).transform;
			if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !filling.Contains(t))
			{
				Component c = child(owner, name).attach(t);
				fill(c);
				return c;
			}
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			return null;
		}

		static GameObject child(GameObject owner, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(owner.transform);
			return go;
		}
	}

	// Instantiate: copies a hierarchy; fields pointing inside the source hierarchy point inside the copy.
	static class Cloner
	{
		internal static GameObject clone(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = new GameObject(src.name + "(Clone)");
			root.building = true;
			copy_tree(src, root, map, pairs);
			foreach (Component[] p in pairs) copy_fields(p[0], p[1], map);
			root.building = false;
			EngineLoop.refresh(root);
			return root;
		}

		static void copy_tree(GameObject src, GameObject dst, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			dst.active_self = src.active_self;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				Component d = c is Transform ? dst.transform : dst.attach(c.GetType());
				map[c] = d;
				pairs.Add(new[] { c, d });
			}
			foreach (Transform t in src.transform.children)
			{
				GameObject child = new GameObject(t.gameObject.name);
				child.transform.SetParent(dst.transform);
				copy_tree(t.gameObject, child, map, pairs);
			}
		}

		static void copy_fields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform t)
			{
				dst.transform.localPosition = t.localPosition;
				dst.transform.localScale = t.localScale;
				((RectTransform)dst.transform).sizeDelta = ((RectTransform)t).sizeDelta;
				return;
			}
			for (Type k = src.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
			{
				bool stand_in = k.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!stand_in && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, map_value(f.GetValue(src), map));
				}
			}
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
		}

		static object map_value(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(map_value(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(map_value(e, map));
				return n;
			}
			return v;
		}
	}
}
