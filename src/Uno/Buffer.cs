using System;
using System.Runtime.InteropServices;

namespace Uno
{
    /// A byte array that a Buffer wraps without copying.
    public class ByteArrayBufferHandle
    {
        internal readonly byte[] Bytes;

        public ByteArrayBufferHandle(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    /// A slice of bytes. Sub-buffers share the bytes of the buffer they are cut from.
    public class Buffer
    {
        internal readonly byte[] Data;
        internal readonly int Offset;

        public int SizeInBytes { get; private set; }

        public Buffer(ByteArrayBufferHandle handle)
            : this(handle.Bytes, 0, handle.Bytes.Length)
        {
        }

        Buffer(byte[] data, int offset, int sizeInBytes)
        {
            Data = data;
            Offset = offset;
            SizeInBytes = sizeInBytes;
        }

        /// The bytes from offset, relative to this buffer, on for size bytes.
        public Buffer CreateReadOnlySubBuffer(int offset, int size)
        {
            if (offset < 0 || size < 0 || offset + size > SizeInBytes)
                throw new ArgumentOutOfRangeException("offset", "The sub-buffer does not lie inside the buffer");
            return new Buffer(Data, Offset + offset, size);
        }
    }

    public static class BufferAccessor
    {
        /// Pins the buffer's bytes and gives the address of its first byte; free the handle when
        /// done.
        public static IntPtr PinPtr(Buffer buffer, out GCHandle handle)
        {
            handle = GCHandle.Alloc(buffer.Data, GCHandleType.Pinned);
            return handle.AddrOfPinnedObject() + buffer.Offset;
        }
    }

    /// Reads a buffer from its start, a piece at a time.
    public class BufferReader
    {
        readonly Buffer _buffer;
        int _position;

        public BufferReader(Buffer buffer)
        {
            _buffer = buffer;
        }

        /// Up to count bytes; fewer at the end, none past it.
        public byte[] ReadBytes(int count)
        {
            var n = Math.Max(0, Math.Min(count, _buffer.SizeInBytes - _position));
            var result = new byte[n];
            Array.Copy(_buffer.Data, _buffer.Offset + _position, result, 0, n);
            _position += n;
            return result;
        }
    }
}
