// Stand-in for the Unity engine (a plain one, not the engine): the host loop (Runner), Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side (example/ and tests/, never the scripts): steps the scene in fixed frames of 0.02 s.
	/// Frame order: time; Start for new scripts; FixedUpdate; agents move; physics messages; due Invokes;
	/// Update; due coroutines; due delayed Destroys.
	/// </summary>
	public static class Runner
	{
		/// <summary>An Invoke waiting for its time.</summary>
		internal sealed class Timed
		{
			internal MonoBehaviour owner;
			internal MethodInfo method;
			internal double time;
			internal int seq;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timed> invokes = new List<Timed>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, double time)> destroys = new List<(Object, double)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static double now;
		internal static int seq;
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		/// <summary>A fresh empty scene: objects, stock, time, seed, input and the PlayerPrefs cache all reset.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				Object.Destroy(g);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			loads.Clear();
			Resources.stock.Clear();
			Physics.touching.Clear();
			now = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Random.Reset();
			Input.Clear();
			PlayerPrefs.cache = null;
			Social.Active = null;
		}

		/// <summary>Steps that many seconds of frames.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / 0.02);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>One frame of 0.02 s (scaled by Time.timeScale).</summary>
		public static void Step()
		{
			Time.frameCount++;
			now += 0.02 * Time.timeScale;
			Input.NextFrame();
			foreach (AsyncOperation op in loads)
				op.Tick();
			loads.RemoveAll(op => op.isDone);
			foreach (MonoBehaviour b in Scene<MonoBehaviour>())
				if (!b.started && Alive(b)) {
					b.started = true;
					Message(b, "Start", null);
				}
			Broadcast("FixedUpdate");
			foreach (NavMeshAgent a in Scene<NavMeshAgent>())
				if (a.enabled && a.hasPath && a.go.activeInHierarchy)
					a.Move();
			Physics.Simulate();
			List<Timed> due = invokes.FindAll(i => i.time <= now + 1e-4);
			due.Sort((a, b) => a.time != b.time ? a.time.CompareTo(b.time) : a.seq.CompareTo(b.seq));
			foreach (Timed i in due)
				if (invokes.Remove(i) && !i.owner.destroyed)
					Call(i.owner, i.method, null);
			Broadcast("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.destroyed)
					co.done = true;
				else if (!co.done && co.Ready())
					co.Advance();
			coroutines.RemoveAll(co => co.done);
			var dead = destroys.FindAll(d => d.time <= now + 1e-4);
			destroys.RemoveAll(d => d.time <= now + 1e-4);
			foreach (var d in dead)
				Object.Destroy(d.obj);
		}

		/// <summary>Components of that type on active scene objects, in scene order.</summary>
		internal static List<T> Scene<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t)
							list.Add(t);
			return list;
		}

		static bool Alive(MonoBehaviour b) => !b.destroyed && b.m_enabled && b.go.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Scene<MonoBehaviour>())
				if (b.started && Alive(b))
					Message(b, message, null);
		}

		/// <summary>Calls the named method (private too) taking arg, or none; false when the script has no such method.</summary>
		internal static bool Message(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name, arg?.GetType());
			if (m == null)
				return false;
			object result = Call(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
			if (result is IEnumerator routine && !b.destroyed)
				b.StartCoroutine(routine);
			return true;
		}

		/// <summary>Calls a script's method; an exception is printed and the frame goes on.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
			return null;
		}

		internal static void Report(Exception e) => Console.WriteLine(e);

		/// <summary>The instance method of that name along the class chain: one taking arg if given, else a parameterless one.</summary>
		internal static MethodInfo Find(Type type, string name, Type arg)
		{
			if (methods.TryGetValue((type, name, arg), out MethodInfo found))
				return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && none == null && one == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0)
						none = none ?? m;
					else if (p.Length == 1 && arg != null && p[0].ParameterType.IsAssignableFrom(arg))
						one = one ?? m;
				}
			return methods[(type, name, arg)] = one ?? none;
		}
	}

	/// <summary>Scaled time of the Runner's fixed frames.</summary>
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time => (float)Runner.now;
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>Keys released, as the host sets them.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		/// <summary>Host side: GetKeyUp(key) is true during the next frame only.</summary>
		public static void SetKeyUp(KeyCode key) => next.Add(key);

		internal static void NextFrame()
		{
			up.Clear();
			up.UnionWith(next);
			next.Clear();
		}

		internal static void Clear()
		{
			up.Clear();
			next.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0, Space = 32
	}
}
