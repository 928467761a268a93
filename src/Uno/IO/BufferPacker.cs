namespace Uno.IO
{
    /// <summary>
    /// Packs values into 8-bit colour channels the way the G-buffer programs read them back.
    /// </summary>
    public static class BufferPacker
    {
        /// <summary>
        /// A view-space normal in xy (decoded by w = xy*4-2) and a 0..1 depth split over zw
        /// (decoded as z + w/255). A normal facing straight away (z = -1) has no encoding and
        /// becomes (1, 0.5); depth 1 and beyond stays 1.
        /// </summary>
        public static Float4 PackNormalDepth(Float3 viewNormal, float depth)
        {
            float x = 1, y = 0.5f;
            if (viewNormal.Z > -1)
            {
                float p = Math.Sqrt(8 * viewNormal.Z + 8);
                x = viewNormal.X / p + 0.5f;
                y = viewNormal.Y / p + 0.5f;
            }
            if (depth >= 1) return new Float4(x, y, 1, 0);
            float z = Fract(depth), w = Fract(depth * 255);
            return new Float4(x, y, z - w / 255, w);
        }

        /// <summary>
        /// Two 0..1 values in one 8-bit channel, four bits each: a in the low, b in the high.
        /// </summary>
        public static float PackTwoFloats(float a, float b)
        {
            return (Math.Floor(a * 15) + 16 * Math.Floor(b * 15)) / 255;
        }

        static float Fract(float v)
        {
            return v - Math.Floor(v);
        }
    }
}
