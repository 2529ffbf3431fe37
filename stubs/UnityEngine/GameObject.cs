// Plain stand-in for the Unity engine (not Unity's code): objects, their components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// As in Unity, a behaviour's Awake runs at once.
		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal void Send(string message)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Send(message);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;
	}

	public class Component
	{
		readonly Dictionary<string, string> shown = new Dictionary<string, string>();

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";

		// Prints what a player would see or hear, once each time it changes (or each time, where always).
		protected void Show(string what, object value, bool always = false)
		{
			string text = string.Format(CultureInfo.InvariantCulture, "{0}", value);
			if (!always && shown.TryGetValue(what, out string last) && last == text) return;
			shown[what] = text;
			Console.WriteLine(gameObject.name + " " + what + ": " + text);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);

		// A copy of the object, with new components of the same types.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which copies the original's field values, this stub gives the copy new
			// components with default fields, and each one's Awake runs as it is added.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			foreach (Component component in original.components.ToArray()) copy.AddComponent(component.GetType());
			return copy;
		}

		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
