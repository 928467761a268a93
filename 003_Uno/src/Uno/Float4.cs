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

        public static bool operator ==(Float4 a, Float4 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
        public static bool operator !=(Float4 a, Float4 b) { return !(a == b); }

        public bool Equals(Float4 o) { return this == o; }
        public override bool Equals(object o) { return o is Float4 && this == (Float4)o; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 961) ^ (W.GetHashCode() * 29791); }
    }
}
