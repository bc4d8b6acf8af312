// Stand-in for the Unity engine (not a rebuild): the scene that a host fills, as a scene file
// would, and its frame step, which runs the behaviours, a plain physics step and the coroutines.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static double clock;

		public static void Clear()
		{
			objects.Clear();
		}

		// One frame of dt seconds: Start for new behaviours, FixedUpdate and physics unless time is
		// stopped, Update, then the coroutines whose wait has passed in scaled time.
		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.startCalled)
				{
					b.startCalled = true;
					Call(b, "Start", null);
				}
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics(Time.deltaTime);
			}
			Send("Update");
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				b.Resume();
		}

		// Calls the named method on every active behaviour, as the engine does with its messages.
		public static void Send(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours())
				Call(b, methodName, null);
		}

		internal static bool Call(Component c, string methodName, object value)
		{
			MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (m == null)
				return false;
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
			return true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeSelf)
					foreach (Component c in o.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
							found.Add((MonoBehaviour)c);
			return found;
		}

		// Velocity from the step's forces, position from velocity; a body that crosses the z of a
		// trigger sends OnTriggerEnter to the trigger's object.
		static void Physics(float dt)
		{
			List<Collider> triggers = new List<Collider>();
			foreach (GameObject o in objects)
				if (o.activeSelf && o.collider != null && o.collider.isTrigger)
					triggers.Add(o.collider);
			foreach (GameObject o in objects.ToArray())
			{
				Rigidbody body = o.rigidbody;
				if (!o.activeSelf || body == null)
					continue;
				Vector3 p = o.transform.position;
				if (body.constraints == RigidbodyConstraints.FreezePosition)
					body.velocity = new Vector3(0, 0, 0);
				else
					body.velocity = body.velocity + body.pending * dt;
				body.pending = new Vector3(0, 0, 0);
				o.transform.position = p + body.velocity * dt;
				foreach (Collider trigger in triggers)
				{
					float z = trigger.transform.position.z;
					if (p.z < z && o.transform.position.z >= z)
						trigger.gameObject.SendMessage("OnTriggerEnter", o.collider);
				}
			}
		}
	}

	public enum ForceMode { Force, Acceleration }

	public enum RigidbodyConstraints { None, FreezePosition }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		internal Vector3 pending;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			pending = pending + (mode == ForceMode.Force ? force * (1 / mass) : force);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}
}
