namespace Uno
{
    /// Row order, 64 bytes: M11 M12 M13 M14 is the first row. Points are row vectors (v' = v * M),
    /// so the translation sits in M41, M42, M43.
    public struct Float4x4
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Float4x4(float m11, float m12, float m13, float m14,
                        float m21, float m22, float m23, float m24,
                        float m31, float m32, float m33, float m34,
                        float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public static Float4x4 Identity
        {
            get { return new Float4x4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); }
        }

        /// The row, from 0 to 3.
        public Float4 this[int row]
        {
            get
            {
                switch (row)
                {
                    case 0: return new Float4(M11, M12, M13, M14);
                    case 1: return new Float4(M21, M22, M23, M24);
                    case 2: return new Float4(M31, M32, M33, M34);
                    case 3: return new Float4(M41, M42, M43, M44);
                    default: throw new System.IndexOutOfRangeException();
                }
            }
        }
    }
}
