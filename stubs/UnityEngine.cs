// A plain stand-in for Unity, not Unity: only the UnityEngine members that SndMachineScript calls,
// and the engine's frame loop (Engine), so the script runs as a console program. Nothing is drawn
// and no sound is heard; a sound only counts as playing for its clip's length.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static void Destroy(Object obj) { if (obj is Component c) c.gameObject.components.Remove(c); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public T GetComponent<T>() where T : Component => gameObject.components.Find(c => c is T) as T;
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) { Engine.behaviours.Add(b); b.Send("Awake"); }
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
		// Unity calls Awake, Start, Update and OnGUI by name, private or not; a Start that returns
		// IEnumerator runs as a coroutine.
		internal void Send(string message)
		{
			var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m?.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
		}
	}

	/// <summary>The host's frame loop, in a fixed step so that runs repeat.</summary>
	public static class Engine
	{
		public static int frame;
		public static Vector2? click; // screen pixels, for the next frame only
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(IEnumerator routine, int frame, float time)> waiting = new List<(IEnumerator, int, float)>();

		public static void Reset()
		{
			frame = 0; click = null; behaviours.Clear(); waiting.Clear();
			Cursor.visible = true; Screen.sleepTimeout = 0; Application.hasQuit = false; Random.rng = new System.Random(1);
		}

		public static void Frame()
		{
			foreach (var b in behaviours.ToArray()) if (!b.started) { b.started = true; b.Send("Start"); }
			foreach (var b in behaviours.ToArray()) b.Send("Update");
			foreach (var w in waiting.ToArray())
				if (frame > w.frame && Time.time >= w.time) { waiting.Remove(w); Resume(w.routine); }
			foreach (var b in behaviours.ToArray()) b.Send("OnGUI");
			click = null;
			frame++;
		}

		// Runs a coroutine to its next yield; WaitForSeconds resumes once that much time has passed,
		// anything else on the next frame.
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add((routine, frame, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame { }

	public static class Time
	{
		public const float deltaTime = 1f / 60;
		public static float time => Engine.frame * deltaTime;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0, 1);
			t = t * t * (3 - 2 * t);
			return to * t + from * (1 - t);
		}
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(1);
		public static int Range(int min, int max) => rng.Next(min, max);
	}

	public static class Cursor { public static bool visible = true; }
	public static class Screen { public static int width, height, sleepTimeout; }
	public static class Debug { public static void Log(object message) => System.Console.Error.WriteLine(message); }
	public static class Application { public static bool hasQuit; public static void Quit() => hasQuit = true; }

	public class Texture2D : Object { }
	public class AudioListener : Component { }
	public class AudioClip : Object { public float length; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float? end;
		public bool isPlaying => end != null && (loop || Time.time < end);
		public void Play() { if (clip != null) end = Time.time + clip.length; }
		public void Stop() { end = null; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.wav beside the program, a plain PCM file with the 44-byte header
		// that the placeholders have: its length is the data size over the bytes per second.
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists(file)) return null;
			var b = File.ReadAllBytes(file);
			return new AudioClip { name = path, length = (float)System.BitConverter.ToInt32(b, 40) / System.BitConverter.ToInt32(b, 28) } as T;
		}
	}

	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
	public struct Color { public float r, g, b, a; public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; } }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>Only the scale and offset that ScaleAroundPivot makes, not a whole 4x4 matrix.</summary>
	public struct Matrix4x4 { public Vector2 scale, offset; }

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			var m = GUI.matrix;
			GUI.matrix = new Matrix4x4 {
				scale = new Vector2(scale.x * m.scale.x, scale.y * m.scale.y),
				offset = new Vector2(scale.x * (m.offset.x - pivot.x) + pivot.x, scale.y * (m.offset.y - pivot.y) + pivot.y) };
		}
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState active = new GUIStyleState(), hover = new GUIStyleState(), normal = new GUIStyleState(); }
	public class GUISkin { public GUIStyle button = new GUIStyle(); }

	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = new Matrix4x4 { scale = new Vector2(1, 1) };
		public static Color color;
		public static GUISkin skin = new GUISkin();
		static Vector2 group;

		public static void BeginGroup(Rect position) { group = new Vector2(position.x, position.y); }
		public static void EndGroup() { group = new Vector2(0, 0); }
		public static void DrawTexture(Rect position, Texture2D image) { }

		// True in the frame of a click inside the rect, the click taken back from screen pixels
		// through the matrix and the group's offset.
		public static bool Button(Rect position, Texture2D image)
		{
			if (!(Engine.click is Vector2 c)) return false;
			float x = (c.x - matrix.offset.x) / matrix.scale.x - group.x, y = (c.y - matrix.offset.y) / matrix.scale.y - group.y;
			return x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}
}
