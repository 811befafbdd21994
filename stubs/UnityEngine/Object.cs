// Stand-in for the engine's object model (UnityEngine of the Unity 4 era): objects, game objects,
// components, behaviours and transforms, with the members the game's scripts call. The frame loop
// that drives them is in EngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		/// <summary>A component's name is its object's.</summary>
		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.objectName : objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineLoop.Clone(original, position, rotation);
		}

		/// <summary>Removes the object at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			EngineLoop.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		/// <summary>The components of type T on the active objects of the loaded scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineLoop.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)c);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool live;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			EngineLoop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour) EngineLoop.Refresh(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Only active objects of the loaded scene are found, as by the engine.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>The active object of the loaded scene with this name, or null.</summary>
		public static GameObject Find(string name)
		{
			return EngineLoop.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Calls the named method, private ones included, on every behaviour of an active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!live || !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) EngineLoop.Call((MonoBehaviour)c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		// The engine's own bookkeeping; never copied into a clone.
		[NonSerialized] internal bool awoken, started, running;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				EngineLoop.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs to the first yield at once; on an inactive object it starts nothing.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, null));
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invocations.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.invocations.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.invocations.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public sealed class Coroutine
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 localEuler;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>The parent's position plus the local one; parents here are neither turned nor scaled.</summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set { localEuler = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 e = parent == null ? localEuler : parent.eulerAngles + localEuler;
				return new Vector3(Degrees(e.x), Degrees(e.y), Degrees(e.z));
			}
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { localEulerAngles = parent == null ? value.eulerAngles : value.eulerAngles - parent.eulerAngles; }
		}

		/// <summary>Turns a direction by the object's rotation about z, the one axis a 2D game turns on.</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			float a = eulerAngles.z * Mathf.PI / 180f;
			return new Vector3(direction.x * Mathf.Cos(a) - direction.y * Mathf.Sin(a),
				direction.x * Mathf.Sin(a) + direction.y * Mathf.Cos(a), direction.z);
		}

		static float Degrees(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
