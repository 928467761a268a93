/*
 * Float wrappers over System.Math: results that System.Math gives as double are cast down to
 * float, and Abs, Min and Max call the float, double and int overloads directly.
 */
namespace Uno
{
    /// Float versions of the math functions. Inside namespace Uno this class hides System.Math,
    /// so it holds every function that code there calls.
    public static class Math
    {
        public static float Sin(float x) { return (float)global::System.Math.Sin(x); }
        public static float Cos(float x) { return (float)global::System.Math.Cos(x); }
        public static float Sqrt(float x) { return (float)global::System.Math.Sqrt(x); }
        public static float Pow(float x, float y) { return (float)global::System.Math.Pow(x, y); }
        public static float Floor(float x) { return (float)global::System.Math.Floor(x); }
        public static float Abs(float x) { return global::System.Math.Abs(x); }

        public static float Min(float a, float b) { return global::System.Math.Min(a, b); }
        public static float Max(float a, float b) { return global::System.Math.Max(a, b); }
        public static double Min(double a, double b) { return global::System.Math.Min(a, b); }
        public static double Max(double a, double b) { return global::System.Math.Max(a, b); }
        public static int Min(int a, int b) { return global::System.Math.Min(a, b); }
        public static int Max(int a, int b) { return global::System.Math.Max(a, b); }

        /// <summary>
        /// Max runs before Min, so when min exceeds max the result is max; Clamp(5, 0, 1) takes
        /// Max(5, 0) = 5, then Min(5, 1) = 1.
        /// </summary>
        public static float Clamp(float x, float min, float max) { return Min(Max(x, min), max); }
        /// <summary>
        /// Keeps x within 0 to 1, so Saturate(1.732) gives 1 and Saturate(-0.2) gives 0.
        /// </summary>
        public static float Saturate(float x) { return Clamp(x, 0, 1); }
    }
}
