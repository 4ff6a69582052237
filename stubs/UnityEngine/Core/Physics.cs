// Stand-in for the Unity engine's physics, kept plain: colliders are boxes (their world bounds), pairs
// that start or stop overlapping in a fixed step get OnTriggerEnter/Stay/Exit or OnCollisionEnter, rays
// are tested against the bounds, and a non-kinematic Rigidbody moves by its velocity and forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		static int s_Ids;
		internal readonly int m_Id = ++s_Ids;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		internal Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal Bounds bounds { get { return transform.WorldBounds(LocalCenter, LocalSize); } }

		internal bool Live { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy && !m_GameObject.IsAsset; } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector3 LocalCenter { get { return m_Center; } }
		internal override Vector3 LocalSize { get { return m_Size; } }
	}

	/// A capsule of Unity's default size (radius 0.5, height 2); moves with its transform and counts as a
	/// moving body for trigger messages, like Unity's.
	public class CharacterController : Collider
	{
		/// <summary>
		/// Overlaps and ray hits use the 1 by 2 by 1 box around the capsule, so its corners count
		/// where Unity's rounded capsule would miss. Move below only shifts the transform and
		/// returns nothing; other colliders never stop it, whereas Unity's slides along them and
		/// returns CollisionFlags.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(1, 2, 1); } }

		/// A disabled controller does not move, as in Unity.
		internal void Move(Vector3 motion) { if (enabled) transform.position += motion; }
	}

	public enum RigidbodyInterpolation
	{
		None,
		Interpolate
	}

	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] internal Vector3 angularVelocity;
		[SerializeField] internal float angularDrag = 0.05f;
		/// <summary>
		/// This is only a flag here: Integrate never adds gravity, however it is set, whereas Unity
		/// pulls a body with it set down by Physics.gravity each step.
		/// </summary>
		[SerializeField] bool m_UseGravity = true;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] float m_Drag;
		[SerializeField] RigidbodyInterpolation m_Interpolation;
		Vector3 m_Force;
		Vector3 m_Torque;
		internal bool m_Sleeping;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; m_Sleeping = false; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		public float drag
		{
			get { return m_Drag; }
			set { m_Drag = value; }
		}

		public RigidbodyInterpolation interpolation
		{
			get { return m_Interpolation; }
			set { m_Interpolation = value; }
		}

		public void AddForce(Vector3 force) { m_Force += force; m_Sleeping = false; }

		public void AddTorque(Vector3 torque) { m_Torque += torque; m_Sleeping = false; }

		public void Sleep() { m_Velocity = Vector3.zero; angularVelocity = Vector3.zero; m_Sleeping = true; }

		/// Velocity from the forces, position and rotation from the velocities; no gravity, since
		/// nothing here holds a body up.
		internal void Integrate(float dt)
		{
			if (m_IsKinematic || m_Sleeping || m_Destroyed || !m_GameObject.activeInHierarchy) { m_Force = m_Torque = Vector3.zero; return; }
			ConstantForce cf = GetComponent<ConstantForce>();
			if (cf != null && cf.enabled) m_Force += transform.rotation * cf.relativeForce;
			m_Velocity += m_Force * dt;
			angularVelocity += m_Torque * dt;
			m_Force = m_Torque = Vector3.zero;
			m_Velocity = m_Velocity * (1f / (1f + m_Drag * dt));
			angularVelocity = angularVelocity * (1f / (1f + angularDrag * dt));
			transform.position += m_Velocity * dt;
			Vector3 w = angularVelocity * (float)(dt * 180 / Math.PI);
			if (w.sqrMagnitude > 0) transform.rotation = Quaternion.Mul(Quaternion.AngleAxis(w.magnitude, w), transform.rotation);
		}
	}

	/// Pushes the Rigidbody on its object each fixed step while enabled, by relativeForce in the
	/// object's own axes.
	public class ConstantForce : Behaviour
	{
		[SerializeField] internal Vector3 relativeForce;
	}

	public class Collision
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } }
		public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = Cast(ray, maxDistance, layerMask).OrderBy(h => h.m_Distance).FirstOrDefault();
			return hitInfo.m_Collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Cast(new Ray(origin, direction), maxDistance, DefaultRaycastLayers).Any();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Cast(new Ray(origin, direction), maxDistance, DefaultRaycastLayers).ToArray();
		}

		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude == 0) return hits;
			foreach (Collider c in PlayerLoop.s_Colliders.ToArray())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.bounds.IntersectRay(ray);
				if (d >= 0 && d <= maxDistance)
					hits.Add(new RaycastHit { m_Collider = c, m_Distance = d, m_Point = ray.GetPoint(d) });
			}
			return hits;
		}

		/// One fixed step: bodies move, then overlap changes become messages, exits first.
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in PlayerLoop.s_Bodies.ToArray()) rb.Integrate(dt);

			List<Collider> live = PlayerLoop.s_Colliders.Where(c => c.Live).ToList();
			Dictionary<Collider, Bounds> bounds = live.ToDictionary(c => c, c => c.bounds);
			Dictionary<Collider, Rigidbody> bodies = live.ToDictionary(c => c, c => c.attachedRigidbody);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				Collider a = live[i];
				bool aMoves = a is CharacterController || bodies[a] != null;
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider b = live[j];
					if (!aMoves && !(b is CharacterController || bodies[b] != null)) continue;
					if (bodies[a] != null && bodies[a] == bodies[b]) continue;
					if (bounds[a].Intersects(bounds[b])) now.Add(a.m_Id < b.m_Id ? (a, b) : (b, a));
				}
			}
			foreach ((Collider, Collider) pair in s_Overlaps.ToArray())
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Trigger(pair, "OnTriggerExit");
			foreach ((Collider, Collider) pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				if (!s_Overlaps.Contains(pair))
				{
					if (trigger) Trigger(pair, "OnTriggerEnter");
					else
					{
						// Solid contacts get only this Enter message. Unlike Unity, no
						// OnCollisionStay or OnCollisionExit is ever sent, and the two boxes are
						// not pushed apart, so they can keep overlapping.
						Send(pair.Item1, "OnCollisionEnter", new Collision { m_Collider = pair.Item2 });
						Send(pair.Item2, "OnCollisionEnter", new Collision { m_Collider = pair.Item1 });
					}
				}
				else if (trigger) Trigger(pair, "OnTriggerStay");
			}
			s_Overlaps.Clear();
			s_Overlaps.UnionWith(now);
		}

		static void Trigger((Collider, Collider) pair, string message)
		{
			Send(pair.Item1, message, pair.Item2);
			Send(pair.Item2, message, pair.Item1);
		}

		/// To the collider's object and to its body's object, when that is another one.
		static void Send(Collider to, string message, object arg)
		{
			if (to.m_Destroyed) return;
			PlayerLoop.SendToObject(to.gameObject, message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject) PlayerLoop.SendToObject(rb.gameObject, message, arg);
		}

		/// A collider that is destroyed leaves its pairs without an exit message, as in Unity.
		internal static void Forget(Collider c)
		{
			s_Overlaps.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
		}
	}
}
