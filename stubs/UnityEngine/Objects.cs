// Stand-in for the Unity engine (not a rebuild): objects, components and behaviours, with the
// members that the game's scripts call. The scene they live in and its frame step are in Scene.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Puts an active copy of the object and its components into the scene; children are not
		// copied, so fields keep pointing at the original's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Scene.objects.Remove(obj as GameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool startCalled;
		List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator steps;
			public double resumeAt;
		}

		// Runs the routine up to its first yield; Scene.Step resumes it when its wait has passed.
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { steps = routine };
			if (Next(r))
				routines.Add(r);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		internal void Resume()
		{
			foreach (Routine r in routines.ToArray())
				if (r.resumeAt <= Scene.clock && !Next(r))
					routines.Remove(r);
		}

		// Runs the routine to its next yield and notes when its wait ends; false once it is done.
		static bool Next(Routine r)
		{
			if (!r.steps.MoveNext())
				return false;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.resumeAt = Scene.clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.startCalled = false;
			copy.routines = new List<Routine>();
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			active = value;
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
			return c;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		// Calls the named method, private ones too, on every behaviour of the object.
		internal void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Scene.Call(c, methodName, value);
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.FindAll(o => o.active && o.tag == tag).ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Quaternion rotation;
		public Transform parent;
		Vector3 angles;

		// Kept in 0..360, as the engine does.
		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}
}
