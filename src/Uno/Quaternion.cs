namespace Uno
{
    /// Quaternions are Float4 (X, Y, Z, W). Mul(a, b) rotates by a first, then by b, the same
    /// order as Matrix.Mul. A transform's forward axis is its local -Z and its up axis local +Y.
    public static class Quaternion
    {
        /// The axis need not be of unit length: it is normalized here.
        public static Float4 RotationAxis(Float3 axis, float radians)
        {
            return new Float4(Vector.Normalize(axis) * Math.Sin(radians * 0.5f), Math.Cos(radians * 0.5f));
        }

        public static Float4 RotationX(float radians) { return RotationAxis(new Float3(1, 0, 0), radians); }
        public static Float4 RotationY(float radians) { return RotationAxis(new Float3(0, 1, 0), radians); }

        public static Float4 Mul(Float4 a, Float4 b)
        {
            return new Float4(
                b.W * a.X + b.X * a.W + b.Y * a.Z - b.Z * a.Y,
                b.W * a.Y - b.X * a.Z + b.Y * a.W + b.Z * a.X,
                b.W * a.Z + b.X * a.Y - b.Y * a.X + b.Z * a.W,
                b.W * a.W - b.X * a.X - b.Y * a.Y - b.Z * a.Z);
        }

        public static Float4 Invert(Float4 q)
        {
            var n = q.X * q.X + q.Y * q.Y + q.Z * q.Z + q.W * q.W;
            return new Float4(-q.X / n, -q.Y / n, -q.Z / n, q.W / n);
        }

        /// Rotates about X, then Y, then Z.
        public static Float4 FromEulerAngleDegrees(float x, float y, float z)
        {
            const float toRadians = (float)global::System.Math.PI / 180;
            return Mul(Mul(RotationAxis(new Float3(1, 0, 0), x * toRadians), RotationAxis(new Float3(0, 1, 0), y * toRadians)),
                RotationAxis(new Float3(0, 0, 1), z * toRadians));
        }

        /// The rotation that turns the forward axis to forward, with the up axis as near up as it
        /// can be.
        public static Float4 RotationAlignForward(Float3 forward, Float3 up)
        {
            var f = Vector.Normalize(forward);
            var right = Vector.Normalize(Vector.Cross(f, up));
            return FromRows(right, Vector.Cross(right, f), -f);
        }

        // The quaternion of the rotation matrix whose rows are the three unit vectors.
        internal static Float4 FromRows(Float3 x, Float3 y, Float3 z)
        {
            float trace = x.X + y.Y + z.Z;
            if (trace > 0)
            {
                var s = Math.Sqrt(trace + 1) * 2;
                return new Float4((y.Z - z.Y) / s, (z.X - x.Z) / s, (x.Y - y.X) / s, s / 4);
            }
            if (x.X > y.Y && x.X > z.Z)
            {
                var s = Math.Sqrt(1 + x.X - y.Y - z.Z) * 2;
                return new Float4(s / 4, (x.Y + y.X) / s, (z.X + x.Z) / s, (y.Z - z.Y) / s);
            }
            if (y.Y > z.Z)
            {
                var s = Math.Sqrt(1 + y.Y - x.X - z.Z) * 2;
                return new Float4((x.Y + y.X) / s, s / 4, (y.Z + z.Y) / s, (z.X - x.Z) / s);
            }
            var t = Math.Sqrt(1 + z.Z - x.X - y.Y) * 2;
            return new Float4((z.X + x.Z) / t, (y.Z + z.Y) / t, t / 4, (x.Y - y.X) / t);
        }
    }
}
