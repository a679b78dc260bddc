// Stand-in for Unity's physics (UnityEngine): Physics.Raycast, Rigidbody, Collider, SphereCollider, MeshCollider,
// WheelCollider, RaycastHit, Collision, ContactPoint, PhysicMaterial, ForceMode.
// Plain: after each FixedUpdate, Physics.Step moves every non-kinematic Rigidbody by its forces, gravity and drag
// (inertia from the body's largest collider, the same about every axis), then finds overlapping colliders and sends
// OnTriggerEnter/Stay/Exit or OnCollisionEnter/Stay/Exit. A Collider (and a MeshCollider) is a box of its
// transform's lossyScale, a SphereCollider a sphere. Fast bodies are swept from their previous position.
// No solver, no friction: bodies pass through each other (only grounded WheelColliders hold their body up, and
// the ground a body without wheels out rests on, see Hold); only the messages tell.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2, Acceleration = 5 }

	public class PhysicMaterial : Object
	{
		internal PhysicMaterial() {}
		public float dynamicFriction { get; set; } = 0.6f;
	}

	public struct ContactPoint
	{
		public Vector3 normal { get; internal set; }
		internal Vector3 point;
	}

	public class Collision
	{
		internal Collision() {}
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public Transform transform { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		internal float distance;
		// the Transform of the hit collider's Rigidbody if it has one, else of the collider
		public Transform transform { get { return collider == null ? null : Physics.BodyTransform(collider); } }
	}

	public class Rigidbody : Component
	{
		internal Rigidbody() {}
		float m = 1f;
		Vector3 accel, dv, angAccel, dw;	// what the Add* calls gathered since the last step
		internal Vector3 moved;				// how far the last step moved the body
		internal bool useGravity = true;	// src never sets it; Unity's default
		internal const float maxAngularVelocity = 7f;	// Unity's default

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get { return m; } internal set { m = MathF.Max(value, 1e-7f); } }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public Vector3 centerOfMass { get; set; }
		public bool isKinematic { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Gather(ref accel, ref dv, force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Gather(ref angAccel, ref dw, torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
		}

		// Force and Acceleration act over the step; VelocityChange at once. Mass divides both force and torque.
		void Gather(ref Vector3 continuous, ref Vector3 instant, Vector3 v, ForceMode mode)
		{
			if (mode == ForceMode.Force) continuous = continuous + v * (1f / m);
			else if (mode == ForceMode.Acceleration) continuous = continuous + v;
			else instant = instant + v;
		}

		// inertia over mass, the same about every axis: the largest solid collider of the body (a box's mean moment
		// m(X²+Y²+Z²)/18, a sphere's 2/5 m r²), as Unity takes the inertia from the colliders; 1 without one
		internal float Gyration()
		{
			float k = 0f;
			foreach (Collider c in GetComponentsInChildren<Collider>()) {
				if (c is WheelCollider || c.isTrigger || !ReferenceEquals(c.attachedRigidbody, this)) continue;
				Shape s = c.GetShape();
				k = MathF.Max(k, s.sphere ? 0.4f * s.r * s.r : 2f / 9f * Vector3.Dot(s.e, s.e));
			}
			return k > 0f ? k : 1f;
		}

		internal void Integrate(float dt)
		{
			Vector3 a = accel, w = angAccel, jump = dv, spin = dw;
			accel = dv = angAccel = dw = Vector3.zero;
			moved = Vector3.zero;
			if (isKinematic) return;
			if (useGravity) a = a + Physics.gravity;
			Vector3 v = (velocity + a * dt + jump) * MathF.Max(0f, 1f - drag * dt);
			float k = Gyration();
			Vector3 av = (angularVelocity + (w * dt + spin) * (1f / k)) * MathF.Max(0f, 1f - angularDrag * dt);
			if (av.magnitude > maxAngularVelocity) av = av.normalized * maxAngularVelocity;
			velocity = v;
			angularVelocity = av;

			Transform t = transform;
			Vector3 before = t.position;
			Vector3 com = t.TransformPoint(centerOfMass);
			float rate = av.magnitude;
			Quaternion turn = rate > 0f ? Quaternion.AngleAxis(rate * dt * Mathf.Rad2Deg, av * (1f / rate)) : Quaternion.identity;
			Quaternion q = Quaternion.Mul(turn, t.rotation);
			float len = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			t.rotation = new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
			t.position = com + v * dt + Quaternion.Rotate(turn, before - com);
			moved = t.position - before;
		}
	}

	// A box of the transform's lossyScale, centred on it and turned with it.
	public class Collider : Component
	{
		internal Collider() {}
		PhysicMaterial mat;
		internal bool isTrigger;	// src never sets it; the host marks trigger volumes

		public bool enabled { get; set; } = true;
		public PhysicMaterial material { get { if (mat == null) mat = new PhysicMaterial(); return mat; } }

		// the nearest Rigidbody on this object or up its parents
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Shape GetShape()
		{
			Vector3 s = transform.lossyScale;
			Vector3 e = new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z)) * 0.5f;
			return new Shape { c = transform.position, q = transform.rotation, e = e, r = e.magnitude, thin = MathF.Min(e.x, MathF.Min(e.y, e.z)) };
		}
	}

	public class SphereCollider : Collider
	{
		internal SphereCollider() {}
		public float radius { get; set; } = 0.5f;

		internal override Shape GetShape()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
			return new Shape { sphere = true, c = transform.position, q = Quaternion.identity, r = r, thin = r };
		}
	}

	// Taken as a box, like Collider.
	public class MeshCollider : Collider
	{
		internal MeshCollider() {}
		public bool convex { get; set; }
	}

	// Touches nothing by itself: it only casts its suspension ray down (-up) of radius + suspensionDistance (none on
	// layer 2, where the game puts the wheels of a raised gear).
	public class WheelCollider : Collider
	{
		internal WheelCollider() {}
		public float radius { get; internal set; } = 0.5f;
		public float suspensionDistance { get; internal set; } = 0.3f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }

		public bool isGrounded { get { float d; return Ground(out d); } }

		// the wheel's centre: down the suspension to where the ground is, fully out when in the air
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			float d;
			float travel = Ground(out d) ? Mathf.Clamp(d - radius, 0f, suspensionDistance) : suspensionDistance;
			pos = transform.position - transform.up * travel;
			quat = transform.rotation;
		}

		// a grounded wheel holds its body up: its suspension a spring that carries the body's weight at full travel,
		// damped, acting at the wheel (for the next step); fully in, the wheel's point stops sinking (an impulse along
		// the wheel's up) and the body is lifted out of the ground
		internal void Support()
		{
			Rigidbody rb = attachedRigidbody;
			float d;
			if (rb == null || rb.isKinematic || !Ground(out d)) return;
			Vector3 up = transform.up, r = transform.position - rb.transform.TransformPoint(rb.centerOfMass), rn = Vector3.Cross(r, up);
			float sink = Vector3.Dot(rb.velocity + Vector3.Cross(rb.angularVelocity, r), up), k = rb.Gyration(), g = Physics.gravity.magnitude;
			float x = radius + suspensionDistance - d;
			float push = g * x / suspensionDistance - 2f * MathF.Sqrt(g / suspensionDistance) * sink;
			if (push > 0f) rb.AddForceAtPosition(up * push, transform.position, ForceMode.Acceleration);
			if (x < suspensionDistance) return;
			if (sink < 0f) {
				float j = -sink / (1f + Vector3.Dot(rn, rn) / k);
				rb.velocity = rb.velocity + up * j;
				rb.angularVelocity = rb.angularVelocity + rn * (j / k);
			}
			rb.transform.position = rb.transform.position + up * (x - suspensionDistance);
		}

		bool Ground(out float dist)
		{
			dist = 0f;
			if (!enabled || !gameObject.activeInHierarchy || gameObject.layer == 2) return false;	// Ignore Raycast: a wheel put away
			RaycastHit hit;
			if (!Physics.Cast(transform.position, -transform.up, radius + suspensionDistance, ~0, attachedRigidbody, false, out hit)) return false;
			dist = hit.distance;
			return true;
		}
	}

	internal struct Shape
	{
		public bool sphere;
		public Vector3 c;		// centre
		public Quaternion q;	// box orientation
		public Vector3 e;		// box half extents
		public float r;			// sphere radius; for a box the radius around it
		public float thin;		// smallest half thickness
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		class Contact
		{
			public Collider a, b;
			public bool trigger;
			public Vector3 normal;	// from b towards a
			public Vector3 point;
		}

		sealed class Same : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) p, (Collider, Collider) o) { return ReferenceEquals(p.Item1, o.Item1) && ReferenceEquals(p.Item2, o.Item2); }
			public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2); }
		}

		static Dictionary<(Collider, Collider), Contact> touching = new Dictionary<(Collider, Collider), Contact>(new Same());

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, maxDistance, layerMask, null, true, out hitInfo);
		}

		// nearest enabled collider on the ray whose layer is in the mask; a ray starting inside a collider does not hit it
		internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody skip, bool triggers, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float len = direction.magnitude;
			if (len < 1e-9f) return false;
			Vector3 dir = direction * (1f / len);
			bool found = false;
			foreach (Collider c in Object.SceneComponents<Collider>()) {
				if (!c.enabled || c is WheelCollider || (c.isTrigger && !triggers)) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (skip != null && ReferenceEquals(c.attachedRigidbody, skip)) continue;
				float t; Vector3 n;
				if (!Hit(origin, dir, found ? hit.distance : maxDistance, c.GetShape(), Vector3.zero, out t, out n)) continue;
				found = true;
				hit = new RaycastHit { collider = c, point = origin + dir * t, normal = n, distance = t };
			}
			return found;
		}

		internal static Transform BodyTransform(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null ? rb.transform : c.transform;
		}

		// Called by the player loop after each FixedUpdate.
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in new List<Rigidbody>(Object.SceneComponents<Rigidbody>())) rb.Integrate(dt);
			foreach (WheelCollider w in new List<WheelCollider>(Object.SceneComponents<WheelCollider>())) w.Support();

			List<Collider> cs = new List<Collider>();
			foreach (Collider c in Object.SceneComponents<Collider>())
				if (c.enabled && !(c is WheelCollider)) cs.Add(c);
			int n = cs.Count;
			Shape[] shapes = new Shape[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) { shapes[i] = cs[i].GetShape(); bodies[i] = cs[i].attachedRigidbody; }

			// pairs with at least one Rigidbody (two static colliders never meet), not on the same body
			var now = new Dictionary<(Collider, Collider), Contact>(new Same());
			for (int i = 0; i < n; i++) {
				if (bodies[i] == null) continue;
				for (int j = 0; j < n; j++) {
					if (j == i || (bodies[j] != null && j < i) || ReferenceEquals(bodies[i], bodies[j])) continue;
					bool trigger = cs[i].isTrigger || cs[j].isTrigger;
					if (!trigger && bodies[i].isKinematic && (bodies[j] == null || bodies[j].isKinematic)) continue;
					Vector3 d = bodies[i].moved - (bodies[j] != null ? bodies[j].moved : Vector3.zero);
					Vector3 normal, point;
					if (!Meet(shapes[i], shapes[j], d, out normal, out point)) continue;
					var key = touching.ContainsKey((cs[j], cs[i])) ? (cs[j], cs[i]) : (cs[i], cs[j]);
					bool flip = !ReferenceEquals(key.Item1, cs[i]);
					now[key] = new Contact { a = key.Item1, b = key.Item2, trigger = trigger, normal = flip ? -normal : normal, point = point };
				}
			}

			var gone = new List<Contact>();
			var live = new HashSet<Collider>(cs);
			foreach (var kv in touching)
				if (!now.ContainsKey(kv.Key) && live.Contains(kv.Value.a) && live.Contains(kv.Value.b)) gone.Add(kv.Value);
			var was = touching;
			touching = now;
			foreach (Contact c in new List<Contact>(now.Values)) Tell(c, was.ContainsKey((c.a, c.b)) ? "Stay" : "Enter");
			foreach (Contact c in gone) Tell(c, "Exit");
			foreach (Contact c in now.Values) Hold(c);
		}

		// Unity's solver, as far as a body resting on the ground needs it (an AI plane on the runway: Airplane.Start
		// puts its wheels away, its gear collider carries it): after the messages (they see the impact), a static
		// solid collider pushes a body that has no wheel out back out of it and stops its motion into it; no
		// friction. Not the Water layer (4), where ships and wrecks float or sink by their own forces; a body with
		// wheels out rides on them (WheelCollider.Support).
		static void Hold(Contact c)
		{
			if (c.trigger || !c.a.enabled || !c.b.enabled) return;
			Rigidbody ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
			if ((ra == null) == (rb == null)) return;
			Collider body = ra != null ? c.a : c.b, ground = ra != null ? c.b : c.a;
			Rigidbody r = ra ?? rb;
			Vector3 n = ra != null ? c.normal : -c.normal;
			if (r.isKinematic || ground.gameObject.layer == 4) return;
			foreach (WheelCollider w in r.GetComponentsInChildren<WheelCollider>())
				if (w.enabled) return;
			Shape s = body.GetShape(), g = ground.GetShape();
			float depth = Reach(s, n) + Reach(g, n) - Vector3.Dot(s.c - g.c, n);
			if (depth <= 0f) return;
			r.transform.position = r.transform.position + n * depth;
			float v = Vector3.Dot(r.velocity, n);
			if (v < 0f) r.velocity = r.velocity - n * v;
		}

		// half the shape's extent along the unit axis n
		static float Reach(Shape s, Vector3 n)
		{
			if (s.sphere) return s.r;
			Vector3[] A = Axes(s.q);
			return s.e.x * MathF.Abs(Vector3.Dot(A[0], n)) + s.e.y * MathF.Abs(Vector3.Dot(A[1], n)) + s.e.z * MathF.Abs(Vector3.Dot(A[2], n));
		}

		static void Tell(Contact c, string phase)
		{
			if (c.trigger) {
				Send(c.a, "OnTrigger" + phase, c.b);
				Send(c.b, "OnTrigger" + phase, c.a);
				return;
			}
			Rigidbody ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
			Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
			Send(c.a, "OnCollision" + phase, new Collision {
				collider = c.b, transform = BodyTransform(c.b), relativeVelocity = vb - va,
				contacts = new[] { new ContactPoint { normal = c.normal, point = c.point } } });
			Send(c.b, "OnCollision" + phase, new Collision {
				collider = c.a, transform = BodyTransform(c.a), relativeVelocity = va - vb,
				contacts = new[] { new ContactPoint { normal = -c.normal, point = c.point } } });
		}

		// to the collider's object and, if it is another, to its Rigidbody's object
		static void Send(Collider self, string method, object arg)
		{
			GameObject go = self.gameObject;
			go.Message(method, arg, true);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.gameObject, go)) rb.gameObject.Message(method, arg, true);
		}

		// Do a and b overlap now, or did they pass through each other while moving d (a's motion relative to b)?
		// normal: from b towards a, off the surface of the bigger one.
		static bool Meet(Shape a, Shape b, Vector3 d, out Vector3 normal, out Vector3 point)
		{
			normal = point = Vector3.zero;
			float dist = (a.c - b.c).magnitude, span = d.magnitude;
			if (dist > a.r + b.r + span) return false;
			bool aSmall = a.r <= b.r;
			if (Overlap(a, b)) {
				if (aSmall) { normal = Outward(b, a.c, out point); }
				else { normal = -Outward(a, b.c, out point); }
				return true;
			}
			if (span <= MathF.Min(a.thin, b.thin)) return false;
			// sweep the smaller one's centre along its path against the bigger one grown by its reach
			float t; Vector3 n;
			if (aSmall) {
				if (!Hit(a.c - d, d * (1f / span), span, b, Reach(a, b), out t, out n)) return false;
				normal = n; point = a.c - d + d * (t / span);
			}
			else {
				if (!Hit(b.c + d, d * (-1f / span), span, a, Reach(b, a), out t, out n)) return false;
				normal = -n; point = b.c + d - d * (t / span);
			}
			return true;
		}

		// how far the small one reaches out from its centre along each of the big one's axes (its bounding radius
		// where the big one is a sphere)
		static Vector3 Reach(Shape small, Shape big)
		{
			if (big.sphere) return new Vector3(small.r, small.r, small.r);
			Vector3[] A = Axes(big.q);
			return new Vector3(Reach(small, A[0]), Reach(small, A[1]), Reach(small, A[2]));
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.sphere && b.sphere) return (a.c - b.c).magnitude <= a.r + b.r;
			Vector3 p;
			if (a.sphere) { Outward(b, a.c, out p); return (p - a.c).magnitude <= a.r || Inside(b, a.c); }
			if (b.sphere) { Outward(a, b.c, out p); return (p - b.c).magnitude <= b.r || Inside(a, b.c); }
			// two boxes: separating axis test (face axes of each, then the nine cross axes)
			Vector3[] A = Axes(a.q), B = Axes(b.q);
			float[,] R = new float[3, 3], AR = new float[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) { R[i, j] = Vector3.Dot(A[i], B[j]); AR[i, j] = MathF.Abs(R[i, j]) + 1e-6f; }
			Vector3 tw = b.c - a.c;
			float[] T = { Vector3.Dot(tw, A[0]), Vector3.Dot(tw, A[1]), Vector3.Dot(tw, A[2]) };
			for (int i = 0; i < 3; i++)
				if (MathF.Abs(T[i]) > a.e[i] + b.e[0] * AR[i, 0] + b.e[1] * AR[i, 1] + b.e[2] * AR[i, 2]) return false;
			for (int j = 0; j < 3; j++)
				if (MathF.Abs(T[0] * R[0, j] + T[1] * R[1, j] + T[2] * R[2, j]) > a.e[0] * AR[0, j] + a.e[1] * AR[1, j] + a.e[2] * AR[2, j] + b.e[j]) return false;
			for (int i = 0; i < 3; i++) {
				int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
				for (int j = 0; j < 3; j++) {
					int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
					float ra = a.e[i1] * AR[i2, j] + a.e[i2] * AR[i1, j];
					float rb = b.e[j1] * AR[i, j2] + b.e[j2] * AR[i, j1];
					if (MathF.Abs(T[i2] * R[i1, j] - T[i1] * R[i2, j]) > ra + rb) return false;
				}
			}
			return true;
		}

		static Vector3[] Axes(Quaternion q)
		{
			return new[] { Quaternion.Rotate(q, Vector3.right), Quaternion.Rotate(q, Vector3.up), Quaternion.Rotate(q, Vector3.forward) };
		}

		static Vector3 Local(Shape s, Vector3 p) { return Quaternion.Rotate(Quaternion.Inverse(s.q), p - s.c); }

		static bool Inside(Shape s, Vector3 p)
		{
			if (s.sphere) return (p - s.c).magnitude <= s.r;
			Vector3 l = Local(s, p);
			return MathF.Abs(l.x) <= s.e.x && MathF.Abs(l.y) <= s.e.y && MathF.Abs(l.z) <= s.e.z;
		}

		// the point of s's surface nearest p, and the surface normal there (pointing out, towards p)
		static Vector3 Outward(Shape s, Vector3 p, out Vector3 surface)
		{
			if (s.sphere) {
				Vector3 off = p - s.c;
				Vector3 dir = off.magnitude > 1e-6f ? off.normalized : Vector3.up;
				surface = s.c + dir * s.r;
				return dir;
			}
			Vector3 l = Local(s, p);
			Vector3 k = new Vector3(Mathf.Clamp(l.x, -s.e.x, s.e.x), Mathf.Clamp(l.y, -s.e.y, s.e.y), Mathf.Clamp(l.z, -s.e.z, s.e.z));
			Vector3 n;
			if ((l - k).magnitude > 1e-6f) n = (l - k).normalized;
			else {
				// inside: out through the nearest face
				int f = 0;
				for (int i = 1; i < 3; i++) if (s.e[i] - MathF.Abs(l[i]) < s.e[f] - MathF.Abs(l[f])) f = i;
				n = Vector3.zero;
				n[f] = l[f] < 0f ? -1f : 1f;
				k[f] = n[f] * s.e[f];
			}
			surface = s.c + Quaternion.Rotate(s.q, k);
			return Quaternion.Rotate(s.q, n);
		}

		// ray (unit dir) against s grown by `grow` along its axes (a sphere by grow.x): distance to the surface within
		// max, and the normal there; a ray starting inside does not hit
		static bool Hit(Vector3 origin, Vector3 dir, float max, Shape s, Vector3 grow, out float t, out Vector3 normal)
		{
			t = 0f; normal = Vector3.zero;
			if (s.sphere) {
				float r = s.r + grow.x;
				Vector3 m = origin - s.c;
				float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - r * r;
				if (c <= 0f || b > 0f) return false;
				float disc = b * b - c;
				if (disc < 0f) return false;
				t = -b - MathF.Sqrt(disc);
				if (t > max) return false;
				normal = (m + dir * t).normalized;
				return true;
			}
			Vector3 o = Local(s, origin), d = Quaternion.Rotate(Quaternion.Inverse(s.q), dir);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				float h = s.e[i] + grow[i];
				if (MathF.Abs(d[i]) < 1e-9f) {
					if (MathF.Abs(o[i]) > h) return false;
					continue;
				}
				float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			if (near < 0f || near > max) return false;
			t = near;
			Vector3 ln = Vector3.zero;
			ln[axis] = d[axis] > 0f ? -1f : 1f;
			normal = Quaternion.Rotate(s.q, ln);
			return true;
		}
	}
}
