/*
 * A two-component float vector whose arithmetic, including * and /, works component by component,
 * with exact equality.
 */
namespace Uno
{
    public struct Float2
    {
        public float X, Y;

        public Float2(float xy)
        {
            X = xy;
            Y = xy;
        }

        public Float2(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// X divided by Y.
        public float Ratio
        {
            // A Y of 0 gives infinity, or NaN when X is also 0.
            get { return X / Y; }
        }

        public static Float2 operator +(Float2 a, Float2 b) { return new Float2(a.X + b.X, a.Y + b.Y); }
        public static Float2 operator -(Float2 a, Float2 b) { return new Float2(a.X - b.X, a.Y - b.Y); }
        public static Float2 operator *(Float2 a, Float2 b) { return new Float2(a.X * b.X, a.Y * b.Y); }
        public static Float2 operator /(Float2 a, Float2 b) { return new Float2(a.X / b.X, a.Y / b.Y); }
        public static Float2 operator +(Float2 a, float b) { return new Float2(a.X + b, a.Y + b); }
        public static Float2 operator -(Float2 a, float b) { return new Float2(a.X - b, a.Y - b); }
        public static Float2 operator *(Float2 a, float b) { return new Float2(a.X * b, a.Y * b); }
        public static Float2 operator /(Float2 a, float b) { return new Float2(a.X / b, a.Y / b); }

        /// <summary>
        /// Comparison is exact. A NaN component makes == false even against itself, and Equals
        /// follows ==.
        /// </summary>
        public static bool operator ==(Float2 a, Float2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Float2 a, Float2 b) { return !(a == b); }

        public static explicit operator Float2(Int2 v) { return new Float2(v.X, v.Y); }

        public override bool Equals(object o) { return o is Float2 && this == (Float2)o; }
        /// <summary>
        /// The multiply by 31 wraps on overflow, as unchecked int arithmetic does, and keeps
        /// swapped components from cancelling out the way a plain XOR would.
        /// </summary>
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31); }
    }
}
