/*
 * A four-component float vector built from one value, four values, or a Float3 plus w.
 */
namespace Uno
{
    /// Also serves as a quaternion (X, Y, Z, W), the identity being (0, 0, 0, 1).
    public struct Float4
    {
        public float X, Y, Z, W;

        public Float4(float xyzw)
        {
            X = xyzw;
            Y = xyzw;
            Z = xyzw;
            W = xyzw;
        }

        public Float4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public Float4(Float3 xyz, float w)
        {
            X = xyz.X;
            Y = xyz.Y;
            Z = xyz.Z;
            W = w;
        }

        /// <summary>
        /// Exact comparison; this overload does not replace object.Equals, and no == is defined for
        /// Float4.
        /// </summary>
        public bool Equals(Float4 o) { return X == o.X && Y == o.Y && Z == o.Z && W == o.W; }
    }
}
