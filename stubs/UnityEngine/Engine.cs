// Stand-in for the Unity engine, which cannot run here: objects, components, scripts, frames and
// coroutines, done plainly and only as far as this project's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's side: the live objects and scripts, the clock, and Step, which runs one frame.
	/// </summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		const BindingFlags OWN_METHODS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static float clock = 0;
		static int frame = 0;

		// Moves the clock on, calls Start (once) and Update on every script of an active object,
		// then resumes each coroutine whose wait is over. A coroutine never resumes in the frame
		// it yielded in.
		public static void Step(float seconds) {
			clock += seconds;
			frame++;
			foreach (MonoBehaviour script in scripts.ToArray()) {
				if (script.gameObject.active) {
					if (!script.started) {
						script.started = true;
						Call(script, "Start");
					}
					Call(script, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				WWW www = routine.body.Current as WWW;
				if (routines.Contains(routine) && routine.frame < frame && clock >= routine.until && (www == null || www.isDone)) {
					Run(routine);
				}
			}
		}

		// Calls Awake once, as soon as the script is on an active object.
		internal static void Wake(MonoBehaviour script) {
			if (script != null && !script.awake && script.gameObject.active) {
				scripts.Add(script);
				script.awake = true;
				Call(script, "Awake");
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name, object value) {
			IEnumerator body = (IEnumerator) owner.GetType().GetMethod(name, OWN_METHODS).Invoke(owner, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
			Routine routine = new Routine { owner = owner, name = name, body = body };
			routines.Add(routine);
			Run(routine);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name) {
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		static void Run(Routine routine) {
			if (routine.body.MoveNext()) {
				WaitForSeconds wait = routine.body.Current as WaitForSeconds;
				routine.frame = frame;
				routine.until = clock + (wait == null ? 0 : wait.seconds);
			}
			else {
				routines.Remove(routine);
			}
		}

		static void Call(MonoBehaviour script, string name) {
			MethodInfo method = script.GetType().GetMethod(name, OWN_METHODS, Type.EmptyTypes);
			if (method != null) {
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Object {
		public string name { get; set; }
	}

	public class GameObject : Object {
		internal bool active = true;
		readonly List<Component> components = new List<Component>();

		public string tag { get; set; }
		public Transform transform { get; private set; }

		public GameObject() {
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// Attaches a new component; a script gets Awake at once, or when an inactive object is
		// set active.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Wake(component as MonoBehaviour);
			return component;
		}

		// For the host: an object added to while inactive keeps its scripts asleep, so their
		// fields can be set before Awake.
		public void SetActive(bool value) {
			active = value;
			foreach (Component component in components.ToArray()) {
				Engine.Wake(component as MonoBehaviour);
			}
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T) {
					return (T) (object) component;
				}
			}
			return default(T);
		}

		// This object and everything below it, active objects only.
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (active) {
				foreach (Component component in components) {
					if (component is T) {
						found.Add((T) (object) component);
					}
				}
				foreach (Transform child in transform.children) {
					child.gameObject.Collect(found);
				}
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.active && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awake;
		internal bool started;

		// Runs the script's own method of that name at once, up to its first yield.
		public void StartCoroutine(string methodName, object value) {
			Engine.StartCoroutine(this, methodName, value);
		}

		// Stops every coroutine of that name on this script; one that calls this on itself ends
		// at its next yield.
		public void StopCoroutine(string methodName) {
			Engine.StopCoroutine(this, methodName);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenuAttribute : Attribute {
		public readonly string menuItem;

		public ContextMenuAttribute(string itemName) {
			menuItem = itemName;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
