// Stand-in for the Unity engine's player loop: frames of 1/60 s (Update, FixedUpdate, coroutines),
// scene changes at the end of the frame, and the SDK stand-ins' answers on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static TextWriter output = Console.Out;
		/// <summary>The objects of the open scene, in the order they were made, and those kept across scenes.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Builds a scene's objects, as the editor saved them; set by the start.</summary>
		public static Action<string> buildScene;
		public static bool quit;
		internal static bool building;
		internal static string pendingLevel;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		private static readonly List<Routine> routines = new List<Routine>();
		private static List<Action> later = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Print(string line)
		{
			output.WriteLine(line);
		}

		/// <summary>Runs an SDK's answer at the start of the next frame.</summary>
		public static void Later(Action answer)
		{
			later.Add(answer);
		}

		public static void Load(string level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.keep)
					continue;
				go.SetActive(false);
				go.destroyed = true;
				objects.Remove(go);
			}
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			Application.loadedLevelName = level;
			Print("[scene " + level + "]");
			int first = objects.Count;
			building = true;
			buildScene(level);
			building = false;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.activeSelf)
					go.Enable();
		}

		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			List<Action> answers = later;
			later = new List<Action>();
			foreach (Action answer in answers)
				answer();
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is Behaviour)
						live.Add((Behaviour)c);
			foreach (Behaviour b in live)
				if (b.isActiveAndEnabled && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (Behaviour b in live)
				if (b.isActiveAndEnabled && b.started)
					Call(b, "Update");
			foreach (Behaviour b in live)
				if (b.isActiveAndEnabled && b.started)
					Call(b, "FixedUpdate");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeSelf)
					routines.Remove(r);
				else if (Time.time >= r.resumeAt)
					Step(r);
			}
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static void Start(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		internal static void Stop(IEnumerator steps)
		{
			routines.RemoveAll(r => r.steps == steps);
		}

		private static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Print("Exception: " + e);
				more = false;
			}
			if (!more)
				routines.Remove(r);
			else
				r.resumeAt = r.steps.Current is WaitForSeconds ? Time.time + ((WaitForSeconds)r.steps.Current).seconds : 0f;
		}

		internal static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.ContainsKey(key))
				methods[key] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return methods[key];
		}

		/// <summary>Calls a message such as Update when the behaviour has it; an exception is logged, as Unity does.</summary>
		internal static void Call(Behaviour b, string message)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception: " + e.InnerException);
			}
		}
	}
}
