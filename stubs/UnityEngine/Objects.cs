// Stand-in for the Unity engine (UnityEngine): game objects, components and behaviours, with the
// life cycle that PlayerLoop drives (Awake, OnEnable, Start, OnDisable) and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones the object that `original` is or belongs to, with its components and their field values.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.scale = source.transform.scale;
			Object result = clone;
			foreach (Component c in source.components)
			{
				Component copy = c is Transform ? clone.transform : c.Copy();
				if (copy is Behaviour)
					((Behaviour)copy).awake = ((Behaviour)copy).started = false;
				if (copy != clone.transform)
				{
					copy.gameObject = clone;
					clone.components.Add(copy);
				}
				if (c == original)
					result = copy;
			}
			clone.SetActive(source.activeSelf);
			if (clone.activeSelf)
				clone.Enable();
			return result;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in PlayerLoop.objects.ToArray())
				if (go.activeSelf && go.GetComponent<T>() != null)
					return go.GetComponent<T>();
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target is Component ? ((Component)target).gameObject : (GameObject)target).keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, destroyed;
		private bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go.active && go.name == name)
					return go;
			return null;
		}

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			active = value;
			if (value)
				Enable();
			else
				foreach (Component c in components.ToArray())
					if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled)
						PlayerLoop.Call((Behaviour)c, "OnDisable");
		}

		/// <summary>Awake (once) and OnEnable for the behaviours of an object that enters the scene or is activated.</summary>
		internal void Enable()
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour)
					((Behaviour)c).Wake();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c as Behaviour != null)
				(c as Behaviour).Wake();
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		private Vector3 position;
		internal bool moved;
		/// <summary>World units per local unit: an NGUI widget under its UIRoot has 2/768, as the editor sets it.</summary>
		internal float scale = 1f;

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; moved = true; }
		}

		/// <summary>Moves by a distance in world units.</summary>
		public void Translate(float x, float y, float z)
		{
			localPosition = new Vector3(position.x + x / scale, position.y + y / scale, position.z + z / scale);
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;
		internal bool awake, started;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (value == on)
					return;
				bool wasLive = isActiveAndEnabled;
				on = value;
				if (wasLive)
					PlayerLoop.Call(this, "OnDisable");
				else if (value)
					Wake();
			}
		}

		internal bool isActiveAndEnabled
		{
			get { return on && awake && gameObject.activeSelf && !gameObject.destroyed; }
		}

		/// <summary>Awake once, then OnEnable, when the behaviour comes to life in a scene.</summary>
		internal void Wake()
		{
			if (PlayerLoop.building || gameObject.destroyed || !gameObject.activeSelf)
				return;
			if (!awake)
			{
				awake = true;
				PlayerLoop.Call(this, "Awake");
			}
			if (on)
				PlayerLoop.Call(this, "OnEnable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield now; PlayerLoop resumes it on later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Start(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			PlayerLoop.Start(this, (IEnumerator)PlayerLoop.Find(GetType(), methodName).Invoke(this, null));
		}

		/// <summary>Stops the routine that StartCoroutine was given.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			PlayerLoop.Stop(routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
