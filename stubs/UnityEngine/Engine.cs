// Plain stand-in for the Unity engine (not Unity's code): the scene's objects, the frame loop, time, input and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		const float Reach = 0.5f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;
		static GameObject hovered, pressed;
		static bool wasHeld;

		class Routine
		{
			public IEnumerator body;
			public int frame;
			public float until;
		}

		// Replaces the objects of the scene before and sets time back to 0.
		public static void LoadScene()
		{
			objects.Clear();
			routines.Clear();
			frame = 0;
			Time.time = 0f;
			hovered = pressed = null;
			wasHeld = Input.mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			Audio.AudioMixerSnapshot.taken = null;
		}

		// One frame: Start where not yet run, mouse messages, Update, then the coroutines due.
		public static void Frame()
		{
			Time.time = frame * FrameTime;
			ForEachBehaviour(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
			SendMouseMessages();
			ForEachBehaviour(b => b.Send("Update"));
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.frame < frame && Time.time >= routine.until) Resume(routine);
			}
			Input.inputString = string.Empty;
			Input.scrollWheel = 0f;
			frame++;
		}

		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				foreach (MonoBehaviour behaviour in objects[i].components.OfType<MonoBehaviour>().ToArray()) action(behaviour);
			}
		}

		// The object under the pointer is the last made one whose collider is within reach.
		static void SendMouseMessages()
		{
			GameObject over = objects.LastOrDefault(o => o.GetComponent<Collider2D>() != null && Near(o.transform.position, Input.mousePosition));
			if (hovered != null && hovered != over) hovered.Send("OnMouseExit");
			hovered = over;
			over?.Send("OnMouseOver");
			if (Input.mouseHeld && !wasHeld)
			{
				pressed = over;
				pressed?.Send("OnMouseDown");
			}
			if (Input.mouseHeld)
			{
				pressed?.Send("OnMouseDrag");
			}
			else if (wasHeld)
			{
				pressed?.Send("OnMouseUp");
				pressed = null;
			}
			wasHeld = Input.mouseHeld;
		}

		internal static bool Near(Vector3 a, Vector3 b) => Mathf.Abs(a.x - b.x) <= Reach && Mathf.Abs(a.y - b.y) <= Reach;

		internal static void StartCoroutine(IEnumerator body) => Resume(new Routine { body = body });

		static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext()) return;
			routine.frame = frame;
			routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
			routines.Add(routine);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = string.Empty;
		// Stand-in's own: the scroll wheel's turn in this frame, and whether the mouse button is down.
		public static float scrollWheel;
		public static bool mouseHeld;

		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		// One clip per file in Resources/<path>/ beside the program, named after the file.
		public static T[] LoadAll<T>(string path) where T : AudioClip, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder).Order().Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
