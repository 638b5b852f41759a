// Stand-in for the game engine's 2D physics: circle colliders with trigger messages, rigid bodies
// moved by their velocity and gravity, ray and circle queries with layer masks. Joints are kept,
// not simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Circle colliders, bodies and joints imitating the engine's 2D physics, with Step moving
	/// bodies and sending trigger messages.
	/// </summary>
	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>HOST: how strongly gravity pulls this body.</summary>
		public float gravityScale = 1;
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	public class HingeJoint2D : Behaviour
	{
		public JointMotor2D motor;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		/// <summary>HOST: colliders on these two layers never meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static List<CircleCollider2D> Colliders(int mask) => Engine.Active().Where(g => (mask & (1 << g.layer)) != 0)
			.SelectMany(g => g.GetComponents<CircleCollider2D>()).Where(c => c.enabled).ToList();

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			direction.Normalize();
			var hit = new RaycastHit2D();
			foreach (var c in Colliders(layerMask))
			{
				Vector2 toCentre = c.transform.position - (Vector3)origin;
				float along = toCentre.x * direction.x + toCentre.y * direction.y;
				float across = toCentre.magnitude * toCentre.magnitude - along * along;
				float half = MathF.Sqrt(Math.Max(0, c.radius * c.radius - across));
				float at = toCentre.magnitude <= c.radius ? 0 : along - half;
				if (across <= c.radius * c.radius && at >= 0 && at <= distance)
				{
					hit.collider = c;
					distance = at;
				}
			}
			return hit;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
			Colliders(layerMask).Where(c => Vector2.Distance(c.transform.position, point) <= c.radius + radius).ToArray<Collider2D>();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (var body in Engine.Active().SelectMany(g => g.GetComponents<Rigidbody2D>()))
			{
				body.velocity += new Vector2(0, -9.81f) * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			var all = Colliders(-1);
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			var entered = new List<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, b) = (all[i], all[j]);
					if (ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || a.gameObject == b.gameObject) continue;
					if (Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			}
			touching = now;
			// Any two enabled circles that overlap get OnTriggerEnter2D here, with no Rigidbody2D
			// or trigger flag needed as in the engine, and no exit or stay message is ever sent.
			foreach (var (a, b) in entered)
			{
				Trigger(a.gameObject, b);
				Trigger(b.gameObject, a);
			}
		}

		static void Trigger(GameObject g, Collider2D other)
		{
			foreach (var m in g.GetComponents<MonoBehaviour>()) if (m) Engine.Call(m, "OnTriggerEnter2D", other);
		}
	}
}
