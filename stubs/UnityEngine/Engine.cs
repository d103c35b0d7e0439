// Stand-in for the Unity engine's player loop: it keeps the scene, runs a frame at a time (Start, then
// FixedUpdate, the hinge step, Update, coroutines and Invoke, LateUpdate and OnGUI, and at the end the
// destroys and a pending level load), and calls each script's messages by name as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// A sixtieth of a second, rounded down to a float so that 1 / FrameTime is not below 60.
		public const float FrameTime = 0.016666666f;
		public static TextWriter Out = Console.Out;
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string nextLevel;
		internal static double time, realTime;
		static int frame;
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public double at, repeat;
			public int frame;
		}

		public static void Print(string line) => Out.WriteLine(line);

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

		static MonoBehaviour[] Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		static bool Alive(Component c) => c && c.gameObject.activeInHierarchy;

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			realTime += FrameTime;
			for (bool any = true; any;)
			{
				any = false;
				foreach (var behaviour in Behaviours().Where(b => !b.started && Alive(b)))
				{
					behaviour.started = any = true;
					if (Send(behaviour, "Start", null) is IEnumerator steps) behaviour.StartCoroutine(steps);
				}
			}
			Call("FixedUpdate");
			foreach (var hinge in Live().SelectMany(g => g.components.OfType<HingeJoint>()).ToArray()) hinge.Step();
			Call("Update");
			foreach (var routine in routines.ToArray())
			{
				if (!routine.owner) routines.Remove(routine);
				else if (routine.frame < frame && time >= routine.at && Alive(routine.owner) && routines.Contains(routine)) Run(routine);
			}
			Call("LateUpdate");
			GUI.buttons.Clear();
			GUI.labels.Clear();
			Call("OnGUI");
			GUI.click = null;
			Input.down.Clear();
			foreach (var o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if (nextLevel == null) return;
			var level = nextLevel;
			nextLevel = null;
			Load(level);
		}

		static void Call(string message)
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.started && Alive(behaviour)) Send(behaviour, message, null);
		}

		internal static object Send(Component c, string message, object value)
		{
			var key = (c.GetType(), message, value != null);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == message && m.GetParameters().Length <= 1)
					.OrderBy(m => m.GetParameters().Length == (value != null ? 1 : 0) ? 0 : 1).FirstOrDefault();
			if (method == null) return null;
			try
			{
				return method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Print("Exception: " + e.InnerException);
				return null;
			}
		}

		internal static void Run(Routine routine)
		{
			routine.frame = frame;
			routines.Remove(routine);
			if (routine.method != null)
			{
				routine.at += routine.repeat;
				if (routine.repeat > 0) routines.Add(routine);
				Send(routine.owner, routine.method, null);
				return;
			}
			try
			{
				if (!routine.steps.MoveNext()) return;
			}
			catch (Exception e)
			{
				Print("Exception: " + e);
				return;
			}
			routine.at = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add(routine);
		}

		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
				foreach (var c in g.components.ToArray()) Kill(c);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour behaviour && behaviour.started) Send(behaviour, "OnDestroy", null);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// Clones the original's whole object tree; fields that point into the tree point into the clone.
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(c) is Object o && map.TryGetValue(o, out var clone)) field.SetValue(c, clone);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent ? g.name : g.name + "(Clone)") { tag = g.tag, active = g.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.rotation = g.transform.rotation;
			copy.transform.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (var c in g.components.Where(c => !(c is Transform)))
			{
				var k = c.Copy();
				k.gameObject = copy;
				k.Cloned();
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (var child in g.transform.children.Where(t => t)) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Takes an object out of the scene, as a prefab that only Instantiate copies.
		public static void MakePrefab(GameObject g) => objects.Remove(g);

		// Destroys all but the DontDestroyOnLoad objects, then lays out the level that the start registered.
		public static void Load(string level)
		{
			foreach (var g in objects.ToArray())
				if (!g.keep && !g.transform.parent) Kill(g);
			Application.loadedLevelName = level;
			Print("Level " + level);
			Levels[level]();
		}

		// A fresh run: an empty scene, no routines, keys, full screen or sign-in, and the settings read again.
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) Kill(g);
			doomed.Clear();
			routines.Clear();
			nextLevel = null;
			Time.timeScale = 1;
			Screen.fullScreen = false;
			Input.held.Clear();
			PlayerPrefs.values = null;
			Social.localUser.authenticated = false;
			Social.scores.Clear();
		}
	}
}
