/*
 * A three-component float vector whose operators all work component by component, so a * b scales
 * each axis rather than taking a dot product.
 */
namespace Uno
{
    public struct Float3
    {
        public float X, Y, Z;

        public Float3(float xyz)
        {
            X = xyz;
            Y = xyz;
            Z = xyz;
        }

        public Float3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Float3(Float3 xyz)
        {
            X = xyz.X;
            Y = xyz.Y;
            Z = xyz.Z;
        }

        /// <summary>
        /// Extends a Float2 with a z value: (1, 2) and 3 give (1, 2, 3).
        /// </summary>
        public Float3(Float2 xy, float z)
        {
            X = xy.X;
            Y = xy.Y;
            Z = z;
        }

        public static Float3 operator +(Float3 a, Float3 b) { return new Float3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Float3 operator -(Float3 a, Float3 b) { return new Float3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Float3 operator *(Float3 a, Float3 b) { return new Float3(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
        public static Float3 operator +(Float3 a, float b) { return new Float3(a.X + b, a.Y + b, a.Z + b); }
        public static Float3 operator -(Float3 a, float b) { return new Float3(a.X - b, a.Y - b, a.Z - b); }
        public static Float3 operator *(Float3 a, float b) { return new Float3(a.X * b, a.Y * b, a.Z * b); }
        /// <summary>
        /// The float-first form forwards to the vector-first one, so 2 * v and v * 2 always agree.
        /// </summary>
        public static Float3 operator *(float a, Float3 b) { return b * a; }
        /// <summary>
        /// Dividing by 0 gives infinities or NaN in the components rather than throwing.
        /// </summary>
        public static Float3 operator /(Float3 a, float b) { return new Float3(a.X / b, a.Y / b, a.Z / b); }
        public static Float3 operator -(Float3 a) { return new Float3(-a.X, -a.Y, -a.Z); }
    }
}
