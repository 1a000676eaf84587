// Stand-in for the Unity engine (a plain one, not the engine): Debug, Resources, Application, PlayerPrefs, Social, Animator, audio, renderers, NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Writes to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Assets the host stocked by path.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> stock = new Dictionary<string, Object>();

		public static Object Load(string path) => stock.TryGetValue(path, out Object asset) ? asset : null;

		/// <summary>Host side: stocks an asset; a game object leaves the scene and is made active, like a prefab.</summary>
		public static void Stock(string path, Object asset)
		{
			if (asset is GameObject g) {
				Take(g);
				g.m_active = true;
			}
			stock[path] = asset;
		}

		static void Take(GameObject g)
		{
			g.stocked = true;
			Runner.objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Take(child.go);
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>There are no levels here: the operation only climbs to done.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Runner.loads.Add(op);
			return op;
		}
	}

	/// <summary>A level load: progress climbs 0.1 a frame, holds at 0.9 until allowSceneActivation, then is done.</summary>
	public class AsyncOperation
	{
		int frames;
		public bool allowSceneActivation = true;
		public bool isDone { get; private set; }
		public float progress => isDone ? 1f : Math.Min(frames, 9) / 10f;

		internal void Tick()
		{
			if (frames >= 9 && allowSceneActivation)
				isDone = true;
			else
				frames++;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	/// <summary>Saved settings, read lazily from the file at path; Save writes it (one line a key: type tag, key, value, escaped).</summary>
	public static class PlayerPrefs
	{
		/// <summary>Host side: the file.</summary>
		public static string path = Path.Combine(Path.GetTempPath(), "unityengine-standin-playerprefs.txt");
		internal static Dictionary<string, object> cache;

		static Dictionary<string, object> Prefs
		{
			get {
				if (cache != null)
					return cache;
				cache = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						string[] p = line.Split(' ');
						string v = Uri.UnescapeDataString(p[2]);
						cache[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return cache;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetFloat(string key, float value) => Prefs[key] = value;
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteAll() => Prefs.Clear();

		public static void Save()
		{
			var text = new StringBuilder();
			foreach (var p in Prefs)
				text.Append(p.Value is int ? "i " : p.Value is float ? "f " : "s ").Append(Uri.EscapeDataString(p.Key)).Append(' ')
					.Append(Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, text.ToString());
		}
	}

	/// <summary>Routes sign-in and scores to the active platform; with none, sign-in and reports fail.</summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active != null ? Active.localUser : NoUser.one;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null)
				Active.ReportScore(score, board, callback);
			else
				callback?.Invoke(false);
		}

		sealed class NoUser : ILocalUser
		{
			internal static readonly NoUser one = new NoUser();
			public bool authenticated => false;
			public string userName => "";
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}
	}

	/// <summary>Keeps parameters only: no state machine, so no state name matches.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();

		internal override void OnClone()
		{
			bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints);
		}
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) => false;
	}

	/// <summary>Plays nothing; keeps every clip it was asked to play in played.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				played.Add(clip);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	/// <summary>Draws nothing; only the switch.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Walks its object in a straight line on x/z toward the destination at speed, facing the way it goes.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		Vector3 target;
		public bool hasPath { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		public void ResetPath() => hasPath = false;

		internal void Move()
		{
			Vector3 from = transform.position, to = new Vector3(target.x, from.y, target.z);
			Vector3 next = Vector3.MoveTowards(from, to, speed * Time.deltaTime);
			if (next != from)
				transform.rotation = Quaternion.LookRotation(next - from);
			transform.position = next;
			if (next == to)
				hasPath = false;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>A sign-in and leaderboard service.</summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	/// <summary>The player signed in to a platform.</summary>
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}
