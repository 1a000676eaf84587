// Stand-in for the Unity engine (a plain one, not the engine): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of all engine objects; a destroyed object compares equal to null.</summary>
	public class Object
	{
		string m_name;
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);

		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Destroys at once, or t seconds later; a game object takes its children along.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!obj)
				return;
			if (t > 0f)
				Runner.destroys.Add((obj, Runner.now + t));
			else if (obj is GameObject g)
				g.Kill();
			else if (obj is Component c) {
				if (c is Transform)
					return;
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		/// <summary>Active scene objects of that type, in an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject g in Runner.objects)
				if (g.activeInHierarchy) {
					if (type.IsInstanceOfType(g))
						list.Add(g);
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c))
							list.Add(c);
				}
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
				a.SetValue(list[i], i);
			return (Object[])a;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Copies the game object of original with its children and components; references into the
		/// original's hierarchy point at the copy's counterparts. Then wakes the copy.
		/// </summary>
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
				return (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = place ? position : src.transform.position;
			root.transform.localRotation = place ? rotation : src.transform.rotation;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			if (root.activeInHierarchy)
				root.WakeTree();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_active = src.m_active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.par = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			foreach (Component c in src.components)
				if (!(c is Transform)) {
					var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
					g.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in src.transform.children)
				CloneTree(child.go, g.transform, map);
			return g;
		}

		/// <summary>Copies the fields below the engine's bookkeeping (Behaviour, Component).</summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour b)
				((Behaviour)dst).m_enabled = b.m_enabled;
			dst.OnClone();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out Object n) ? n : v;
			if (v is Array a && a.Rank == 1) {
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}

	/// <summary>An object of the scene: a transform, components, a tag, a layer and an active flag.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true, stocked;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Runner.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && !stocked && !destroyed && (transform.par == null || transform.par.go.activeInHierarchy);

		/// <summary>Waking runs Awake (once) and OnEnable; going inactive stops coroutines.</summary>
		public void SetActive(bool value)
		{
			if (value == m_active || destroyed)
				return;
			m_active = value;
			if (value && activeInHierarchy)
				WakeTree();
			if (!value)
				foreach (Coroutine co in Runner.coroutines)
					if (co.owner.go != null && !co.owner.go.activeInHierarchy)
						co.done = true;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		/// <summary>This object's and its descendants' components, skipping inactive objects.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Gather(this, list);
			return list.ToArray();
		}

		static void Gather<T>(GameObject g, List<T> list)
		{
			if (!g.m_active)
				return;
			foreach (Component c in g.components)
				if (c is T t)
					list.Add(t);
			foreach (Transform child in g.transform.children)
				Gather(child.go, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Awake and OnEnable run at once when the object is active; Start at the next step.</summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy)
				c.Wake();
			return c;
		}

		/// <summary>Calls the method on every script of an active object; RequireReceiver logs when nobody has it.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed)
						any |= Runner.Message(b, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Runner.objects)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Runner.objects)
				if (g.tag == tag && g.activeInHierarchy)
					return g;
			return null;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		internal void WakeTree()
		{
			foreach (Component c in components.ToArray())
				if (activeInHierarchy)
					c.Wake();
			foreach (Transform child in transform.children.ToArray())
				if (child.go.m_active && activeInHierarchy)
					child.go.WakeTree();
		}

		internal void Kill()
		{
			transform.par?.children.Remove(transform);
			transform.par = null;
			Mark(this);
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			Runner.objects.Remove(g);
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children)
				Mark(child.go);
		}
	}

	/// <summary>Part of a game object. One made with new is a plain object: no game object, no messages.</summary>
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public bool CompareTag(string tag) => go.tag == tag;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}

		/// <summary>Fixes up the engine component's own containers after Instantiate copied it.</summary>
		internal virtual void OnClone() { }

		internal void Wake()
		{
			if (!(this is MonoBehaviour b) || destroyed)
				return;
			if (!awoken) {
				awoken = true;
				Runner.Message(b, "Awake", null);
			}
			if (b.m_enabled && !destroyed)
				Runner.Message(b, "OnEnable", null);
		}
	}

	/// <summary>A component that can be switched off; disabled ones get no Start/Update/FixedUpdate.</summary>
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set {
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour b && awoken && go.activeInHierarchy)
					Runner.Message(b, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	/// <summary>Base of the game's scripts: messages by name, Invoke and coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the parameterless method of that name delay seconds later.</summary>
		public void Invoke(string methodName, float time)
		{
			MethodInfo m = Runner.Find(GetType(), methodName, null);
			if (m == null) {
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Runner.invokes.Add(new Runner.Timed { owner = this, method = m, time = Runner.now + time, seq = Runner.seq++ });
		}

		/// <summary>Runs the routine at once up to its first yield, then the Runner resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			Runner.coroutines.Add(co);
			co.Advance();
			return co;
		}

		/// <summary>Starts the method of that name (private too) that returns IEnumerator.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Runner.Find(GetType(), methodName, value?.GetType());
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Runner.coroutines)
				if (ReferenceEquals(co.owner, this))
					co.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>A running coroutine; it waits on null (a frame), WaitForSeconds, AsyncOperation or another coroutine.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;

		internal bool Ready()
		{
			if (wait is AsyncOperation op)
				return op.isDone;
			if (wait is Coroutine co)
				return co.done;
			return Time.frameCount > frame && Runner.now + 1e-4 >= until;
		}

		internal void Advance()
		{
			try {
				if (!routine.MoveNext()) {
					done = true;
					return;
				}
			}
			catch (Exception e) {
				Runner.Report(e);
				done = true;
				return;
			}
			wait = routine.Current;
			if (wait is IEnumerator nested)
				wait = owner.StartCoroutine(nested);
			frame = Time.frameCount;
			until = wait is WaitForSeconds w ? Runner.now + w.seconds : 0;
		}
	}

	/// <summary>Yielded from a coroutine: resume after that many (scaled) seconds.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Marks a field hidden in the editor; no effect here.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
