/*
 * 4x4 float matrix helpers that treat vectors as rows: a point is multiplied on the left,
 * translation sits in the fourth row, and a product applies its matrices left to right. Mul
 * composes matrices. Invert builds the adjugate from Minor and divides it by the determinant.
 * Decompose reads back the rows that Scaling, RotationQuaternion and Translation write.
 */
namespace Uno
{
    /// Row-vector matrices: Mul(a, b) applies a first, then b.
    public static class Matrix
    {
        /// <summary>
        /// Entry (i, j) of the result is row i of a dotted with column j of b, so Mul(world, view)
        /// takes a point through world first and then through view.
        /// </summary>
        public static Float4x4 Mul(Float4x4 a, Float4x4 b)
        {
            return new Float4x4(
                a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41,
                a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42,
                a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43,
                a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,
                a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41,
                a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42,
                a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43,
                a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,
                a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41,
                a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42,
                a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43,
                a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,
                a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41,
                a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42,
                a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43,
                a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44);
        }

        /// <summary>
        /// The offset goes in M41 to M43, which a row vector with w = 1 picks up; a direction with
        /// w = 0 is left unchanged.
        /// </summary>
        public static Float4x4 Translation(Float3 t)
        {
            var m = Float4x4.Identity;
            m.M41 = t.X;
            m.M42 = t.Y;
            m.M43 = t.Z;
            return m;
        }

        public static Float4x4 Scaling(float s)
        {
            return Scaling(new Float3(s));
        }

        public static Float4x4 Scaling(Float3 s)
        {
            var m = Float4x4.Identity;
            m.M11 = s.X;
            m.M22 = s.Y;
            m.M33 = s.Z;
            return m;
        }

        /// The rotation of the unit quaternion q, for row vectors.
        public static Float4x4 RotationQuaternion(Float4 q)
        {
            // Worked case: a turn of 90 degrees about z is q = (0, 0, 0.707, 0.707), so zz = wz =
            // 0.5, the first row becomes (0, 1, 0, 0), and the x axis maps to the y axis.
            float xx = q.X * q.X, yy = q.Y * q.Y, zz = q.Z * q.Z;
            float xy = q.X * q.Y, xz = q.X * q.Z, yz = q.Y * q.Z;
            float wx = q.W * q.X, wy = q.W * q.Y, wz = q.W * q.Z;
            return new Float4x4(
                1 - 2 * (yy + zz), 2 * (xy + wz), 2 * (xz - wy), 0,
                2 * (xy - wz), 1 - 2 * (xx + zz), 2 * (yz + wx), 0,
                2 * (xz + wy), 2 * (yz - wx), 1 - 2 * (xx + yy), 0,
                0, 0, 0, 1);
        }

        public static Float4x4 Transpose(Float4x4 m)
        {
            return new Float4x4(
                m.M11, m.M21, m.M31, m.M41,
                m.M12, m.M22, m.M32, m.M42,
                m.M13, m.M23, m.M33, m.M43,
                m.M14, m.M24, m.M34, m.M44);
        }

        /// The inverse by cofactors; a singular matrix gives non-finite values.
        public static Float4x4 Invert(Float4x4 m)
        {
            // Copies the entries row-major, so row r, column c sits at a[r * 4 + c].
            var a = new float[] { m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44 };
            var r = new float[16];
            // Stores the cofactor of (i, j) at (j, i), which makes r the adjugate, the transposed
            // cofactor matrix.
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[j * 4 + i] = ((i + j) % 2 == 0 ? 1 : -1) * Minor(a, i, j);
            // Expands along the first row, since r[0], r[4], r[8] and r[12] hold the cofactors of
            // a[0] to a[3]; a zero det turns every entry into an infinity or NaN.
            float det = a[0] * r[0] + a[1] * r[4] + a[2] * r[8] + a[3] * r[12];
            for (int k = 0; k < 16; k++)
                r[k] /= det;
            return new Float4x4(r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15]);
        }

        // The determinant of a without row i and column j.
        static float Minor(float[] a, int i, int j)
        {
            // Gathers the nine entries outside row i and column j in row-major order, then expands
            // that 3x3 along its first row.
            var m = new float[9];
            int n = 0;
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (r != i && c != j)
                        m[n++] = a[r * 4 + c];
            return m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
        }

        /// Splits a scale * rotation * translation matrix into its parts.
        public static void Decompose(Float4x4 m, out Float3 scale, out Float4 rotation, out Float3 translation)
        {
            translation = new Float3(m.M41, m.M42, m.M43);
            var x = new Float3(m.M11, m.M12, m.M13);
            var y = new Float3(m.M21, m.M22, m.M23);
            var z = new Float3(m.M31, m.M32, m.M33);
            // Each scale is the length of its row, so a row (0, 3, 4) gives a scale of 5.
            scale = new Float3(Vector.Length(x), Vector.Length(y), Vector.Length(z));
            // Dividing each row by its scale leaves unit axes for the quaternion; a zero scale
            // makes these rows non-finite.
            rotation = Quaternion.FromRows(x / scale.X, y / scale.Y, z / scale.Z);
        }
    }
}
