/*
 * Copies a struct array byte for byte into a buffer ready for upload.
 */
using System.Runtime.InteropServices;

namespace Uno.Compiler.Internal
{
    public static class BufferConverters
    {
        /// The array's elements, tightly packed in their own byte order.
        public static Buffer ToBuffer<T>(this T[] data) where T : struct
        {
            // Example: ten Float3s take 10 × 12 = 120 bytes.
            var bytes = new byte[data.Length * Marshal.SizeOf(typeof(T))];
            // Pinning stops the collector from moving the array during the copy, and the finally
            // block frees the handle even if the copy throws.
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(handle.AddrOfPinnedObject(), bytes, 0, bytes.Length);
            }
            finally
            {
                handle.Free();
            }
            return new Buffer(new ByteArrayBufferHandle(bytes));
        }
    }
}
