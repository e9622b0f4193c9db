// A plain stand-in for Unity's engine: its vector, rotation and rect types, with Unity's conventions
// (left-handed, Y up, Z forward, Euler angles in degrees applied about Z, then X, then Y). The math is
// handed on to System.Numerics, whose CreateFromYawPitchRoll(y, x, z) in radians is Unity's Euler(x, y, z).
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return ((N.Vector3)(a - b)).Length();
		}

		public static implicit operator N.Vector3(Vector3 v)
		{
			return new N.Vector3(v.x, v.y, v.z);
		}

		public static implicit operator Vector3(N.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Quaternion
	{
		const float Deg = MathF.PI / 180;
		N.Quaternion q;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg) };
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// The rotation whose forward (Z) axis points along forward, with its up axis as near Y as can be.
		public static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 f = N.Vector3.Normalize(forward);
			return Euler(-MathF.Asin(f.Y) / Deg, MathF.Atan2(f.X, f.Z) / Deg, 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, t) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return N.Vector3.Transform(point, rotation.q);
		}

		// Euler angles in [0, 360) that give this rotation back; at X = ±90 the turn about Z is folded into Y.
		public Vector3 eulerAngles
		{
			get
			{
				N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, q), u = N.Vector3.Transform(N.Vector3.UnitY, q), r = N.Vector3.Transform(N.Vector3.UnitX, q);
				float x = MathF.Asin(Math.Clamp(-f.Y, -1, 1)), y = MathF.Atan2(-r.Z, r.X), z = 0;
				if (f.X * f.X + f.Z * f.Z > 1e-8f)
				{
					y = MathF.Atan2(f.X, f.Z);
					z = MathF.Atan2(r.Y, u.Y);
				}
				return new Vector3(Wrap(x), Wrap(y), Wrap(z));
			}
		}

		static float Wrap(float radians)
		{
			float degrees = radians / Deg % 360;
			return degrees + (degrees < 0 ? 360 : 0);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
