// Stand-in for the Unity engine: Vector3, Quaternion and Mathf with Unity's conventions (left-handed, y up, Euler order z, x, y).
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion Euler(Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * MathF.PI / 180, euler.x * MathF.PI / 180, euler.z * MathF.PI / 180));

		// Read back in [0, 360), as Unity does.
		public Vector3 eulerAngles {
			get {
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				var e = new Vector3(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)), MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)), MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))) * (180 / MathF.PI);
				return new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
			}
		}

		static float Angle(Quaternion a, Quaternion b) {
			float dot = MathF.Min(MathF.Abs(N.Quaternion.Dot(a.q, b.q)), 1);
			return dot > 1 - 1e-6f ? 0 : MathF.Acos(dot) * 2 * 180 / MathF.PI;
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle(from, to);
			return angle <= maxDegreesDelta ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
	}

	public static class Mathf {
		public static float Sin(float f) => MathF.Sin(f);

		public static float DeltaAngle(float current, float target) {
			float delta = ((target - current) % 360 + 360) % 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Math.Clamp(t, 0, 1);
	}
}
