// Stand-in for the Unity engine (UnityEngine): time, logging, settings, PlayerPrefs, Resources, assets, audio, animator, events.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float time => (float)Engine.scaled;
		public static float deltaTime => Engine.frameStep * timeScale;
		public static float unscaledDeltaTime => Engine.frameStep;
		public static float realtimeSinceStartup => (float)Engine.real;
		public static int frameCount => Engine.frames;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, whereas Unity writes to its console and player log.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// This value is fixed here, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string version => "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings
	{
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		/// <summary>
		/// Resolution values here are fixed, whereas Unity reports the display's actual modes.
		/// </summary>
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };
		public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, currentResolution };
		/// <summary>
		/// The new size is visible at once here, whereas Unity applies a resolution change only
		/// when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> i { get; set; } = new Dictionary<string, int>(); public Dictionary<string, float> f { get; set; } = new Dictionary<string, float>(); public Dictionary<string, string> s { get; set; } = new Dictionary<string, string>(); }
		static Store st = new Store();
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		internal static void Load()
		{
			st = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(st));
		}
		/// <summary>
		/// Every set writes the whole store to disk here, whereas Unity writes only on Save or on
		/// quit.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T v) { DeleteKey(key); d[key] = v; Save(); }
		static T Get<T>(Dictionary<string, T> d, string key, T def) => d.TryGetValue(key, out T v) ? v : def;
		public static int GetInt(string key, int defaultValue = 0) => Get(st.i, key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(st.f, key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(st.s, key, defaultValue);
		public static void SetInt(string key, int value) => Set(st.i, key, value);
		public static void SetFloat(string key, float value) => Set(st.f, key, value);
		public static void SetString(string key, string value) => Set(st.s, key, value);
		public static bool HasKey(string key) => st.i.ContainsKey(key) || st.f.ContainsKey(key) || st.s.ContainsKey(key);
		public static void DeleteKey(string key) { st.i.Remove(key); st.f.Remove(key); st.s.Remove(key); }
		public static void DeleteAll() { st = new Store(); Save(); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// Only these extensions are searched, whereas Unity's TextAsset also loads files such
			// as .bytes, .xml and .html; any type other than TextAsset or Sprite returns null
			// here.
			string[] exts = typeof(T) == typeof(TextAsset) ? new[] { ".csv", ".txt", ".json" } : typeof(T) == typeof(Sprite) ? new[] { ".png" } : new string[0];
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int k = 0; k < parts.Length - 1 && dir != null; k++)
				dir = Array.Find(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], d => Path.GetFileName(d).Equals(parts[k], StringComparison.OrdinalIgnoreCase));
			if (dir == null || !Directory.Exists(dir)) return null;
			string last = parts[parts.Length - 1];
			string file = Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f).Equals(last, StringComparison.OrdinalIgnoreCase)
				&& Array.Exists(exts, x => x.Equals(Path.GetExtension(f), StringComparison.OrdinalIgnoreCase)));
			if (file == null) return null;
			// The sprite is an empty object with no image data read from the file, unlike a Unity
			// Sprite.
			Object o = typeof(T) == typeof(Sprite) ? new Sprite() : new TextAsset { bytes = System.IO.File.ReadAllBytes(file) };
			o.name = Path.GetFileNameWithoutExtension(file);
			return (T)o;
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd();
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object
	{
		public int width { get; }
		public int height { get; }
		byte[] px;

		/// <summary>
		/// The format and mipChain arguments are ignored, so pixels are always three bytes each
		/// with no mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			px = new byte[width * height * 3];
		}

		// The screen is blank (black): the read rectangle becomes black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
				for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
					Array.Clear(px, (y * width + x) * 3, 3);
		}

		/// <summary>
		/// This is empty because the stub keeps pixels only in memory, whereas Unity uploads them
		/// to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(px, y * width * 3, width * 3);
				}
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var hdr = new byte[13];
			Be(hdr, 0, (uint)width);
			Be(hdr, 4, (uint)height);
			hdr[8] = 8;
			hdr[9] = 2;
			Chunk(o, "IHDR", hdr);
			Chunk(o, "IDAT", raw.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static void Be(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void Chunk(Stream o, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			Be(b, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			Be(b, 8 + data.Length, Crc32(b, 4, 4 + data.Length));
			o.Write(b, 0, b.Length);
		}

		internal static uint Crc32(byte[] b, int start, int count)
		{
			uint c = 0xFFFFFFFF;
			for (int i = start; i < start + count; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		/// <summary>
		/// Returns the first Camera found under any root object, with no check of the MainCamera
		/// tag that Unity's Camera.main requires.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.roots)
				{
					Camera c = g.GetComponentInChildren<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		/// <summary>
		/// No sound is played here, unlike Unity.
		/// </summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash { get; internal set; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public string state = "";
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// One state per bool parameter (plus "Idle"); setting a bool true enters its state.
	public class Animator : Behaviour
	{
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<int, string> names = new Dictionary<int, string>();
		int current = StringToHash("Idle");

		internal override void Cloned()
		{
			bools = new Dictionary<string, bool>(bools);
			floats = new Dictionary<string, float>(floats);
			ints = new Dictionary<string, int>(ints);
			names = new Dictionary<int, string>(names);
		}

		public static int StringToHash(string name)
		{
			byte[] b = Encoding.UTF8.GetBytes(name);
			return (int)Texture2D.Crc32(b, 0, b.Length);
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			bools[name] = value;
			if (value && !was) Play(StringToHash(name), 0);
			else if (!value && was && current == StringToHash(name)) current = StringToHash("Idle");
		}
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetInteger(string name, int value) { ints[name] = value; }
		/// <summary>
		/// Plays the state of that name at once, whereas in Unity a trigger is a parameter that a
		/// transition consumes.
		/// </summary>
		public void SetTrigger(string name) => Play(StringToHash(name), 0);

		public void Play(int stateNameHash, int layer)
		{
			current = stateNameHash;
			foreach (string n in bools.Keys) names[StringToHash(n)] = n;
			names.TryGetValue(stateNameHash, out string s);
			foreach (StateMachineBehaviour b in behaviours.ToArray())
				if (string.IsNullOrEmpty(b.state) || b.state == s) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(layer), layer);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { shortNameHash = current };
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.Networking
{
	internal static class Unused { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();
		// A clone's listeners call the clone: a target (or a closure's captured object) inside the
		// copied hierarchy is swapped for its copy, as Unity does with a prefab's persistent calls.
		internal UnityEventBase Copy(Func<object, object> map)
		{
			var e = (UnityEventBase)MemberwiseClone();
			e.calls = new List<Delegate>();
			foreach (Delegate d in calls)
			{
				object t = d.Target;
				if (t != null && !(t is Object) && t.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
				{
					t = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(t, null);
					foreach (var f in t.GetType().GetFields())
						if (f.GetValue(t) is Object) f.SetValue(t, map(f.GetValue(t)));
				}
				else if (t is Object) t = map(t);
				e.calls.Add(t == d.Target ? d : Delegate.CreateDelegate(d.GetType(), t, d.Method));
			}
			return e;
		}
		public void RemoveAllListeners() => calls.Clear();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}
