// Stand-in for Unity's 2D physics: Box/Circle colliders, Rigidbody2D moved by velocity, overlap/ray queries and trigger enter messages (UnityEngine); not a physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public float gravityScale = 1f;
		public float mass = 1f;
		// A force over one physics step.
		public void AddForce(Vector2 force)
		{
			if (bodyType == RigidbodyType2D.Dynamic) velocity += force / (mass > 0 ? mass : 1f) * StandIn.FrameTime;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	// 3D hit: only its type is named.
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;
		public static Vector2 gravity = new Vector2(0, -9.81f);

		internal static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
		static List<Collider2D> cached = new List<Collider2D>();
		internal static int cachedFrame = -1;
		static int cachedCount = -1;

		struct Shape
		{
			internal bool circle;
			internal Vector2 c, half;
			internal float r, angle;
		}

		static Shape ShapeOf(Collider2D col)
		{
			Transform t = col.transform;
			Vector3 s = t.lossyScale;
			var sh = new Shape { c = t.TransformPoint(col.offset), angle = t.rotation.eulerAngles.z * Mathf.Deg2Rad };
			if (col is CircleCollider2D cc) { sh.circle = true; sh.r = cc.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
			else if (col is BoxCollider2D bc) sh.half = new Vector2(Math.Abs(bc.size.x * s.x) / 2, Math.Abs(bc.size.y * s.y) / 2);
			return sh;
		}

		static Vector2 ToLocal(Shape s, Vector2 p)
		{
			Vector2 d = p - s.c;
			float cos = (float)Math.Cos(-s.angle), sin = (float)Math.Sin(-s.angle);
			return new Vector2(d.x * cos - d.y * sin, d.x * sin + d.y * cos);
		}
		static Vector2 Rot(Vector2 d, float a) => new Vector2(d.x * (float)Math.Cos(a) - d.y * (float)Math.Sin(a), d.x * (float)Math.Sin(a) + d.y * (float)Math.Cos(a));

		static bool CircleOverlap(Shape s, Vector2 p, float r)
		{
			if (s.circle) return (p - s.c).magnitude <= s.r + r;
			Vector2 l = ToLocal(s, p);
			Vector2 q = new Vector2(Mathf.Clamp(l.x, -s.half.x, s.half.x), Mathf.Clamp(l.y, -s.half.y, s.half.y));
			return (l - q).magnitude <= r;
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.circle) return CircleOverlap(b, a.c, a.r);
			if (b.circle) return CircleOverlap(a, b.c, b.r);
			foreach (Shape[] pair in new[] { new[] { a, b }, new[] { b, a } })
				for (int k = 0; k < 2; k++)
				{
					Vector2 axis = Rot(k == 0 ? Vector2.right : new Vector2(0, 1), pair[0].angle);
					if (Math.Abs(Vector2.Dot(b.c - a.c, axis)) > Extent(a, axis) + Extent(b, axis)) return false;
				}
			return true;
		}
		static float Extent(Shape s, Vector2 axis) =>
			Math.Abs(Vector2.Dot(Rot(Vector2.right, s.angle), axis)) * s.half.x + Math.Abs(Vector2.Dot(Rot(new Vector2(0, 1), s.angle), axis)) * s.half.y;

		// Distance along the ray to the shape, 0 when the origin is inside, -1 when missed.
		static float Ray(Shape s, Vector2 o, Vector2 d, float max)
		{
			if (s.circle)
			{
				Vector2 m = o - s.c;
				float c = Vector2.Dot(m, m) - s.r * s.r;
				if (c <= 0) return 0;
				float b = Vector2.Dot(m, d), disc = b * b - c;
				if (b > 0 || disc < 0) return -1;
				float t = -b - (float)Math.Sqrt(disc);
				return t <= max ? t : -1;
			}
			Vector2 lo = ToLocal(s, o), ld = Rot(d, -s.angle);
			float tmin = 0, tmax = max;
			for (int i = 0; i < 2; i++)
			{
				float p = i == 0 ? lo.x : lo.y, v = i == 0 ? ld.x : ld.y, h = i == 0 ? s.half.x : s.half.y;
				if (Math.Abs(v) < 1e-8f) { if (p < -h || p > h) return -1; continue; }
				float t1 = (-h - p) / v, t2 = (h - p) / v;
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			return tmin;
		}

		static List<Collider2D> Colliders()
		{
			if (cachedFrame != Time.frameCount || cachedCount != Engine.objects.Count)
			{
				cached = new List<Collider2D>();
				foreach (GameObject g in Engine.objects)
					if (!g.destroyed) foreach (Component c in g.components) if (c is Collider2D col) cached.Add(col);
				cachedFrame = Time.frameCount;
				cachedCount = Engine.objects.Count;
			}
			return cached.FindAll(c => !c.destroyed && c.enabled && c.go.IsLive);
		}

		static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
		{
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = hits[i];
			return n;
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results) =>
			RaycastNonAlloc(origin, direction, results, float.PositiveInfinity, DefaultRaycastLayers);
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance) =>
			RaycastNonAlloc(origin, direction, results, distance, DefaultRaycastLayers);
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders())
			{
				if (((1 << c.go.layer) & layerMask) == 0) continue;
				float t = Ray(ShapeOf(c), origin, d, distance);
				if (t < 0) continue;
				hits.Add(new RaycastHit2D { collider = c, distance = t, fraction = float.IsInfinity(distance) || distance <= 0 ? 0 : t / distance, point = origin + d * t });
			}
			return Fill(hits, results);
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results) =>
			CircleCastNonAlloc(origin, radius, direction, results, float.PositiveInfinity, DefaultRaycastLayers);
		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance) =>
			CircleCastNonAlloc(origin, radius, direction, results, distance, DefaultRaycastLayers);
		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			// A finite, nonzero cast is sampled at 33 evenly spaced circle positions rather than
			// swept continuously, as Unity does. An infinite or zero distance, or a zero
			// direction, tests only the circle at the origin; Unity would cast an infinite
			// distance all the way.
			bool sweep = distance > 0 && d != Vector2.zero && !float.IsInfinity(distance);
			int steps = sweep ? 32 : 0;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders())
			{
				if (((1 << c.go.layer) & layerMask) == 0) continue;
				Shape s = ShapeOf(c);
				for (int i = 0; i <= steps; i++)
				{
					float t = sweep ? distance * i / steps : 0;
					Vector2 p = origin + d * t;
					if (!CircleOverlap(s, p, radius)) continue;
					// The hit point is the sampled circle centre, whereas Unity reports the
					// contact point on the collider's surface.
					hits.Add(new RaycastHit2D { collider = c, distance = t, fraction = sweep ? t / distance : 0, point = p });
					break;
				}
			}
			return Fill(hits, results);
		}

		public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance) =>
			BoxCastNonAlloc(origin, size, angle, direction, results, distance, DefaultRaycastLayers);
		// Distance 0 (the only use) is an overlap test of the box at the origin.
		public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			// Direction and distance play no part here: the box is never swept, and each hit has
			// distance and fraction 0. Unity moves the box along the direction.
			var box = new Shape { c = origin, half = new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2), angle = angle * Mathf.Deg2Rad };
			Vector2 d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders())
			{
				if (((1 << c.go.layer) & layerMask) == 0) continue;
				if (Overlap(box, ShapeOf(c))) hits.Add(new RaycastHit2D { collider = c, point = origin });
			}
			return Fill(hits, results);
		}

		internal static void Tick(float dt)
		{
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.IsLive) continue;
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb == null || rb.bodyType == RigidbodyType2D.Static) continue;
				if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
				g.tr.position += (Vector3)(rb.velocity * dt);
			}
			List<Collider2D> cols = Colliders();
			var shapes = cols.ConvertAll(ShapeOf);
			var bodies = cols.ConvertAll(c => c.attachedRigidbody);
			var now = new HashSet<(int, int)>();
			var enter = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					// Only pairs with a trigger are checked, so solid colliders pass through each
					// other and get no collision response or OnCollisionEnter2D, unlike Unity.
					if (!a.isTrigger && !b.isTrigger) continue;
					// Unlike Unity, no Rigidbody2D is needed; colliders of one body never meet.
					if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
					if (!Overlap(shapes[i], shapes[j])) continue;
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					now.Add(key);
					if (!contacts.Contains(key)) enter.Add((a, b));
				}
			contacts = now;
			// Only OnTriggerEnter2D is sent. Unity also sends OnTriggerStay2D and OnTriggerExit2D.
			foreach (var (a, b) in enter) { SendTrigger(a, b); SendTrigger(b, a); }
		}

		static void SendTrigger(Collider2D self, Collider2D other)
		{
			if (self.destroyed || other.destroyed || !self.go.IsLive) return;
			var targets = new List<GameObject> { self.go };
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.go, self.go)) targets.Add(rb.go);
			foreach (GameObject g in targets)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, "OnTriggerEnter2D", other);
		}
	}
}
