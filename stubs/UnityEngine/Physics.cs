// Stand-in for Unity's physics pieces the game uses: layers, colliders, the character controller and rigidbodies.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water"; s_Names[5] = "UI"; s_Names[8] = "EZGUI Immune"; s_Names[9] = "Ingame";
		}

		// The project's fixed layer table; -1 for an unknown name.
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(s_Names, layerName); }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		// World box: transform.position + center, half extents size/2 scaled by lossyScale (rotation ignored).
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + m_Center;
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(m_Size.x * s.x), Mathf.Abs(m_Size.y * s.y), Mathf.Abs(m_Size.z * s.z)) / 2f;
			min = c - half;
			max = c + half;
		}

		internal bool Contains(Vector3 p)
		{
			WorldBox(out Vector3 min, out Vector3 max);
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		internal Collider m_Collider;

		public GameObject gameObject { get { return m_Collider.gameObject; } }
	}

	public class CharacterController : Collider
	{
		readonly HashSet<Collider> m_Triggers = new HashSet<Collider>();

		// Moves the transform by motion, then reports every enabled box the new position lies in:
		// a solid box sends OnControllerColliderHit to this object, a trigger sends OnTriggerEnter on entering.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			Vector3 p = transform.position;
			bool hit = false;
			foreach (BoxCollider box in World.boxes.ToArray())
			{
				bool inside = !box.m_Destroyed && box.enabled && !ReferenceEquals(box.gameObject, gameObject)
					&& box.gameObject.activeInHierarchy && box.Contains(p);
				if (box.isTrigger)
				{
					if (!inside) { m_Triggers.Remove(box); continue; }
					if (!m_Triggers.Add(box)) continue;
					World.SendTo(gameObject, "OnTriggerEnter", box);
					if (!box.m_Destroyed) World.SendTo(box.gameObject, "OnTriggerEnter", this);
				}
				else if (inside)
				{
					hit = true;
					ControllerColliderHit info = new ControllerColliderHit { m_Collider = box };
					World.SendTo(gameObject, "OnControllerColliderHit", info);
				}
				if (m_Destroyed || !gameObject.activeInHierarchy) break;
			}
			return hit ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	// No simulation: forces change the velocity at once (Force and Acceleration as over one fixed step).
	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] float m_Mass = 1f;
		[SerializeField] bool m_IsKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (m_IsKinematic) return;
			float m = m_Mass > 0f ? m_Mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: m_Velocity += force / m * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: m_Velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: m_Velocity += force / m; break;
				default: m_Velocity += force; break;
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
		}

		// Pushes away from the explosion (moved down by upwardsModifier), fading to 0 at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float distance = d.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce(d.normalized * explosionForce * falloff, mode);
		}
	}
}
