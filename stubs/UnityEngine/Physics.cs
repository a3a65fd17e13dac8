// Stand-in of UnityEngine's physics: a Rigidbody integrates gravity, forces, drag and velocity each fixed
// step; box, sphere and capsule colliders report their overlaps as OnTriggerEnter/Stay/Exit (Runtime.DetectTriggers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public static class Physics
	{
		static readonly bool[,] ignored = new bool[32, 32];

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		internal static bool Collides(int layer1, int layer2) { return !ignored[layer1, layer2]; }

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Runtime.bodies.ToArray())
			{
				if (!body.destroyed && body.gameObject.activeInHierarchy) body.Integrate(dt);
			}
			Runtime.DetectTriggers();
		}

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			Array.Clear(ignored, 0, ignored.Length);
		}
	}

	public class Rigidbody : Component
	{
		Vector3 _velocity, _angularVelocity, forceAccel, velocityChange;
		bool sleeping;

		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public Vector3 velocity { get { return _velocity; } set { _velocity = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; sleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: forceAccel += force / mass; break;
				case ForceMode.Acceleration: forceAccel += force; break;
				case ForceMode.Impulse: velocityChange += force / mass; break;
				case ForceMode.VelocityChange: velocityChange += force; break;
			}
			sleeping = false;
		}

		public void Sleep()
		{
			sleeping = true;
			_velocity = Vector3.zero;
			_angularVelocity = Vector3.zero;
			forceAccel = velocityChange = Vector3.zero;
		}

		public void WakeUp() { sleeping = false; }

		internal override void OnAttach() { Runtime.bodies.Add(this); }

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping)
			{
				forceAccel = velocityChange = Vector3.zero;
				return;
			}
			Vector3 v = _velocity + velocityChange + forceAccel * dt;
			if (useGravity) v += Physics.gravity * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			_velocity = v;
			forceAccel = velocityChange = Vector3.zero;
			transform.position += v * dt;
			// Rotation stops only when all three rotation axes are frozen; a partial freeze leaves
			// every axis turning. In Unity, each FreezeRotation flag locks its own axis.
			if (_angularVelocity.sqrMagnitude > 0f && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
			{
				_angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
				transform.rotation = Quaternion.AngleAxis(_angularVelocity.magnitude * dt * Mathf.Rad2Deg, _angularVelocity) * transform.rotation;
			}
		}
	}

	public class Collider : Component
	{
		bool enabledFlag = true;
		/// <summary>
		/// This defaults to true here, so a new collider takes part in trigger overlaps. In Unity a
		/// new collider is solid, with isTrigger false.
		/// </summary>
		public bool isTrigger = true;
		[NonSerialized] internal float minX, maxX, minY, maxY, minZ, maxZ;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		internal override void OnAttach() { Runtime.colliders.Add(this); }

		internal virtual void ComputeBounds() { }

		protected void SetBounds(Vector3 center, Vector3 extents)
		{
			minX = center.x - extents.x; maxX = center.x + extents.x;
			minY = center.y - extents.y; maxY = center.y + extents.y;
			minZ = center.z - extents.z; maxZ = center.z + extents.z;
		}

		protected void Encapsulate(Vector3 p, float r)
		{
			minX = Math.Min(minX, p.x - r); maxX = Math.Max(maxX, p.x + r);
			minY = Math.Min(minY, p.y - r); maxY = Math.Max(maxY, p.y + r);
			minZ = Math.Min(minZ, p.z - r); maxZ = Math.Max(maxZ, p.z + r);
		}

		// Bounds first; two boxes then by their turned outlines in the game's plane (x, y).
		internal bool Overlaps(Collider o)
		{
			bool bounds = minX <= o.maxX && o.minX <= maxX && minY <= o.maxY && o.minY <= maxY && minZ <= o.maxZ && o.minZ <= maxZ;
			// When either collider is a sphere or capsule, the pair is judged by axis-aligned
			// bounds alone, so the space near a sphere's bounding-box corners counts as touching.
			// Unity tests the exact shapes.
			return bounds && !(this is BoxCollider a && o is BoxCollider b && (BoxCollider.Separates(a.outline, b.outline) || BoxCollider.Separates(b.outline, a.outline)));
		}

		protected float ScaleFactor()
		{
			Vector3 s = transform.lossyScale;
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		[NonSerialized] internal readonly Vector2[] outline = new Vector2[4];

		internal override void ComputeBounds()
		{
			Transform t = transform;
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = t.TransformPoint(center + new Vector3(i == 0 || i == 3 ? -h.x : h.x, i < 2 ? -h.y : h.y, 0f));
				outline[i] = new Vector2(p.x, p.y);
			}
			SetBounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Encapsulate(t.TransformPoint(center + corner), 0f);
			}
		}

		// Whether an edge of a lies on a line that has all of b on its other side.
		internal static bool Separates(Vector2[] a, Vector2[] b)
		{
			for (int i = 0; i < 4; i++)
			{
				Vector2 p = a[i], q = a[(i + 1) % 4];
				var axis = new Vector2(q.y - p.y, p.x - q.x);
				float aMin = float.MaxValue, aMax = float.MinValue, bMin = float.MaxValue, bMax = float.MinValue;
				for (int j = 0; j < 4; j++)
				{
					float pa = a[j].x * axis.x + a[j].y * axis.y, pb = b[j].x * axis.x + b[j].y * axis.y;
					aMin = Math.Min(aMin, pa); aMax = Math.Max(aMax, pa);
					bMin = Math.Min(bMin, pb); bMax = Math.Max(bMax, pb);
				}
				if (aMax < bMin || bMax < aMin) return true;
			}
			return false;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void ComputeBounds()
		{
			float r = radius * ScaleFactor();
			SetBounds(transform.TransformPoint(center), new Vector3(r, r, r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void ComputeBounds()
		{
			float half = Math.Max(0f, height * 0.5f - radius);
			Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
			Vector3 a = transform.TransformPoint(center + axis * half), b = transform.TransformPoint(center - axis * half);
			float r = radius * ScaleFactor();
			SetBounds(a, new Vector3(r, r, r));
			Encapsulate(b, r);
		}
	}
}
