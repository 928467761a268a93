/*
 * Tests for Buffer views and for the converters that read and write typed arrays through them.
 */
using System;
using System.Runtime.InteropServices;
using Uno;
using Uno.Compiler.Internal;
using Buffer = Uno.Buffer;
using Xunit;

public class BufferTests
{
    [Fact]
    public void SubBufferOfASubBufferReadsItsOwnBytes()
    {
        var bytes = new byte[20];
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] = (byte)i;
        // Offsets add up: 5 + 3 starts the inner view at byte 8 of the array, and the view is four
        // bytes long.
        var sub = new Buffer(new ByteArrayBufferHandle(bytes)).CreateReadOnlySubBuffer(5, 10).CreateReadOnlySubBuffer(3, 4);
        Assert.Equal(4, sub.SizeInBytes);
        // A request for 100 bytes returns only the four that are in view.
        Assert.Equal(new byte[] { 8, 9, 10, 11 }, new BufferReader(sub).ReadBytes(100));
        GCHandle handle;
        // The pinned pointer points at the view's first byte, not the array's, and the handle must
        // be freed afterwards.
        var ptr = BufferAccessor.PinPtr(sub, out handle);
        Assert.Equal(8, Marshal.ReadByte(ptr));
        handle.Free();
        // Two plus three bytes run past the four in view.
        Assert.Throws<ArgumentOutOfRangeException>(() => sub.CreateReadOnlySubBuffer(2, 3));
    }

    [Fact]
    public void KeyArrayGivesEachKeysTimeAndMatrix()
    {
        // Each key is 72 bytes: an 8-byte double time, then 16 four-byte floats in row-major
        // order, so M14 of key 1 is 100 + 3.
        var keys = new byte[144];
        for (int k = 0; k < 2; k++)
        {
            BitConverter.GetBytes(k + 0.5).CopyTo(keys, k * 72);
            for (int i = 0; i < 16; i++)
                BitConverter.GetBytes(k * 100f + i).CopyTo(keys, k * 72 + 8 + i * 4);
        }
        var array = ArrayConverters.ToFloat4x4KeyArray(new Buffer(new ByteArrayBufferHandle(keys)));
        Assert.Equal(2, array.Length);
        Assert.Equal(1.5, array[1].Time);
        Assert.Equal(100f, array[1].Value.M11);
        Assert.Equal(103f, array[1].Value.M14);
        Assert.Equal(115f, array[1].Value.M44);
    }

    [Fact]
    public void ToBufferPacksTightly()
    {
        var buffer = new[] { new Float2(1, 2), new Float2(3, 4) }.ToBuffer();
        var read = ArrayConverters.ToFloat4x4Array(new[] { Float4x4.Identity }.ToBuffer());
        // Two Float2 values make four floats, 16 bytes with no padding, and bytes 8 to 11 hold the
        // third float, 3.
        Assert.Equal(16, buffer.SizeInBytes);
        Assert.Equal(BitConverter.GetBytes(3f), new BufferReader(buffer.CreateReadOnlySubBuffer(8, 4)).ReadBytes(4));
        Assert.Equal(Float4x4.Identity, read[0]);
    }
}
