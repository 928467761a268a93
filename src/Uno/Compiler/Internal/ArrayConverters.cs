using System;

namespace Uno.Compiler.Internal
{
    /// One animation key: its time, then its matrix.
    public struct Float4x4Key
    {
        public double Time;
        public Float4x4 Value;
    }

    /// Reads arrays out of little-endian buffers.
    public static class ArrayConverters
    {
        /// 64 bytes a matrix, in row order.
        public static Float4x4[] ToFloat4x4Array(Buffer buffer)
        {
            var result = new Float4x4[buffer.SizeInBytes / 64];
            for (int i = 0; i < result.Length; i++)
                result[i] = ReadFloat4x4(buffer, i * 64);
            return result;
        }

        /// 72 bytes a key: a double time, then a matrix.
        public static Float4x4Key[] ToFloat4x4KeyArray(Buffer buffer)
        {
            var result = new Float4x4Key[buffer.SizeInBytes / 72];
            for (int i = 0; i < result.Length; i++)
            {
                result[i].Time = BitConverter.ToDouble(buffer.Data, buffer.Offset + i * 72);
                result[i].Value = ReadFloat4x4(buffer, i * 72 + 8);
            }
            return result;
        }

        static Float4x4 ReadFloat4x4(Buffer buffer, int offset)
        {
            var m = new float[16];
            for (int i = 0; i < 16; i++)
                m[i] = BitConverter.ToSingle(buffer.Data, buffer.Offset + offset + i * 4);
            return new Float4x4(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
        }
    }
}
