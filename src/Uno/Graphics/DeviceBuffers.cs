/*
 * Wraps GL buffer objects. The constructor creates the handle and chooses a usage hint, and Update
 * binds the buffer to its target and uploads the whole contents.
 */
using OpenTK.Graphics.OpenGL;
using BufferUsage = OpenGL.BufferUsage;
using Entrypoints = OpenGL.Entrypoints;

namespace Uno.Graphics
{
    /// <summary>A GL buffer whose contents Update replaces.</summary>
    public abstract class DeviceBuffer
    {
        readonly BufferTarget _target;
        readonly BufferUsage _usage;

        public readonly int GLHandle;

        protected DeviceBuffer(BufferTarget target, Usage usage)
        {
            _target = target;
            // Dynamic and Write map to the dynamic hint; every other usage maps to static.
            _usage = usage == Usage.Dynamic || usage == Usage.Write ? BufferUsage.DynamicDraw : BufferUsage.StaticDraw;
            GLHandle = Entrypoints.glCreateBuffer();
        }

        public void Update(Buffer data)
        {
            Entrypoints.glBindBuffer(_target, GLHandle);
            // Each call replaces all existing storage, and the buffer stays bound afterwards.
            Entrypoints.glBufferData(_target, data, _usage);
        }
    }

    public class VertexBuffer : DeviceBuffer
    {
        /// <summary>
        /// This form has no storage until Update is called.
        /// </summary>
        public VertexBuffer(Usage usage)
            : base(BufferTarget.ArrayBuffer, usage)
        {
        }

        public VertexBuffer(Buffer data, Usage usage)
            : this(usage)
        {
            Update(data);
        }
    }

    public class IndexBuffer : DeviceBuffer
    {
        public IndexBuffer(Buffer data, Usage usage)
            : base(BufferTarget.ElementArrayBuffer, usage)
        {
            Update(data);
        }
    }
}
