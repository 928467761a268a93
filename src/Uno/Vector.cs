/*
 * Float2 and Float3 helpers built on Math, with Transform and TransformCoordinate using the same
 * row-vector order as Matrix. Length, Normalize and Project divide without checking for zero, so a
 * zero vector gives non-finite results.
 */
namespace Uno
{
    public static class Vector
    {
        public static float Dot(Float2 a, Float2 b) { return a.X * b.X + a.Y * b.Y; }
        public static float Dot(Float3 a, Float3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Float3 Cross(Float3 a, Float3 b)
        {
            return new Float3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static float Length(Float2 v) { return Math.Sqrt(Dot(v, v)); }
        public static float Length(Float3 v) { return Math.Sqrt(Dot(v, v)); }

        /// <summary>
        /// A zero-length v divides by zero and returns infinities or NaN.
        /// </summary>
        public static Float2 Normalize(Float2 v) { return v / Length(v); }
        public static Float3 Normalize(Float3 v) { return v / Length(v); }

        public static float Sum(Float3 v) { return v.X + v.Y + v.Z; }
        public static Float3 Abs(Float3 v) { return new Float3(Math.Abs(v.X), Math.Abs(v.Y), Math.Abs(v.Z)); }

        public static Float2 Min(Float2 a, Float2 b) { return new Float2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)); }
        public static Float2 Max(Float2 a, Float2 b) { return new Float2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }
        public static Float2 Floor(Float2 v) { return new Float2(Math.Floor(v.X), Math.Floor(v.Y)); }

        /// The part of a that lies along b.
        public static Float3 Project(Float3 a, Float3 b) { return b * (Dot(a, b) / Dot(b, b)); }

        /// Turns v counter-clockwise by the angle in radians.
        public static Float2 Rotate(Float2 v, float radians)
        {
            // Worked case: v = (1, 0) and radians = π/2 give c ≈ 0 and s = 1, so the result is
            // about (0, 1).
            var c = Math.Cos(radians);
            var s = Math.Sin(radians);
            return new Float2(v.X * c - v.Y * s, v.X * s + v.Y * c);
        }

        /// v * m for the row vector v.
        public static Float4 Transform(Float4 v, Float4x4 m)
        {
            // Component j is v dotted with column j of m; the fourth row of m adds translation
            // when v.W is 1.
            return new Float4(
                v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + v.W * m.M41,
                v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + v.W * m.M42,
                v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + v.W * m.M43,
                v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + v.W * m.M44);
        }

        /// Rotates v by the quaternion q.
        public static Float3 Transform(Float3 v, Float4 q)
        {
            // With u as the vector part, v + 2w(u × v) + 2u × (u × v) is v rotated; this holds
            // only when q has unit length.
            var u = new Float3(q.X, q.Y, q.Z);
            var t = Cross(u, v) * 2;
            return v + t * q.W + Cross(u, t);
        }

        /// The point v (w = 1) through m, divided by the resulting w.
        public static Float3 TransformCoordinate(Float3 v, Float4x4 m)
        {
            var r = Transform(new Float4(v, 1), m);
            // A w of 0 from a projection divides by zero; a plain translation keeps w at 1, so (1,
            // 0, 0) moved by (0, 0, 5) comes out as (1, 0, 5).
            return new Float3(r.X, r.Y, r.Z) / r.W;
        }

        /// The direction v (w = 0) through m: translation does not apply.
        public static Float3 TransformNormal(Float3 v, Float4x4 m)
        {
            var r = Transform(new Float4(v, 0), m);
            return new Float3(r.X, r.Y, r.Z);
        }
    }
}
