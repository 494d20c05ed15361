// Stand-in for the Unity engine, which cannot run here: transforms and the few value types that
// this project's scripts call on, in the engine's left-handed axes (x right, y up, z forward).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		// Set: the rotation that turns world up onto the value.
		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromTo(Vector3.up, value); }
		}

		// For the host, to build a hierarchy.
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		// Turns forward toward the point, keeping world up as the up side.
		public void LookAt(Vector3 worldPosition) {
			Vector3 forward = Vector3.Normalize(worldPosition - position);
			Vector3 right = Vector3.Normalize(Vector3.Cross(Vector3.up, forward));
			rotation = Quaternion.FromAxes(right, Vector3.Cross(forward, right), forward);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		internal static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Normalize(Vector3 v) {
			float length = (float) Math.Sqrt(Dot(v, v));
			return new Vector3(v.x / length, v.y / length, v.z / length);
		}

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			// v + 2w(q x v) + 2 q x (q x v), with q the vector part.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v);
			t = new Vector3(2 * t.x, 2 * t.y, 2 * t.z);
			Vector3 c = Vector3.Cross(u, t);
			return new Vector3(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
		}

		// The shortest rotation that turns direction from onto direction to.
		internal static Quaternion FromTo(Vector3 from, Vector3 to) {
			from = Vector3.Normalize(from);
			to = Vector3.Normalize(to);
			Vector3 axis = Vector3.Cross(from, to);
			float w = 1 + Vector3.Dot(from, to);
			if (w < 1e-6f) {
				// Opposite directions: half a turn about any axis square to from.
				axis = Vector3.Cross(from, Math.Abs(from.x) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 0, 1));
				w = 0;
			}
			float length = (float) Math.Sqrt(Vector3.Dot(axis, axis) + w * w);
			return new Quaternion(axis.x / length, axis.y / length, axis.z / length, w / length);
		}

		// The rotation that turns the x, y and z axes onto right, up and forward (orthonormal).
		internal static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f) {
			float trace = r.x + u.y + f.z;
			float s;
			if (trace > 0) {
				s = (float) Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				s = (float) Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				s = (float) Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float) Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
