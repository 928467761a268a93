/*
 * Render targets that can be cleared without disturbing the framebuffer the caller has bound: each
 * saves the current binding, binds its own, acts, and binds the saved one back. Framebuffer builds
 * an offscreen target in its constructor. It attaches a colour texture and, when asked, a combined
 * depth and stencil renderbuffer. Its Clear goes through the shared helper with its own handle.
 */
using OpenTK.Graphics.OpenGL;
using Entrypoints = OpenGL.Entrypoints;
using FramebufferTarget = OpenGL.FramebufferTarget;

namespace Uno.Graphics
{
    public abstract class RenderTarget
    {
        public abstract Int2 Size { get; }
        public abstract bool HasDepth { get; }
        public abstract void Clear(Float4 color, float depth);

        /// <summary>
        /// Clears the GL framebuffer glHandle (0 is the window's) whichever one is bound, then binds
        /// the previous one again.
        /// </summary>
        protected static void ClearFramebuffer(int glHandle, Float4 color, float depth)
        {
            // Restoring the saved binding lets Clear be called mid-frame without redirecting the
            // draws that follow it.
            var previous = GL.GetInteger(GetPName.FramebufferBinding);
            Entrypoints.glBindFramebuffer(FramebufferTarget.Framebuffer, glHandle);
            Application.Clear(color, depth);
            Entrypoints.glBindFramebuffer(FramebufferTarget.Framebuffer, previous);
        }
    }

    /// <summary>An offscreen target: a colour texture, and a depth and stencil buffer if asked for.</summary>
    public class Framebuffer : RenderTarget
    {
        readonly Int2 _size;
        readonly bool _hasDepth;

        public readonly int GLHandle;
        public Texture2D ColorBuffer0 { get; private set; }

        /// <summary>The format is RGBA8888, the only one there is.</summary>
        public Framebuffer(Int2 size, Format format, bool depth)
        {
            _size = size;
            _hasDepth = depth;
            ColorBuffer0 = new Texture2D(size, null);
            var previous = GL.GetInteger(GetPName.FramebufferBinding);
            GLHandle = Entrypoints.glCreateFramebuffer();
            Entrypoints.glBindFramebuffer(FramebufferTarget.Framebuffer, GLHandle);
            // Level 0 of the texture is the colour attachment.
            Entrypoints.glFramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, ColorBuffer0.GLHandle, 0);
            if (depth)
            {
                var renderbuffer = Entrypoints.glCreateRenderbuffer();
                Entrypoints.glBindRenderbuffer(RenderbufferTarget.Renderbuffer, renderbuffer);
                // Depth24Stencil8 keeps 24 bits of depth and 8 of stencil per pixel in one buffer,
                // sized to match the colour texture, and it is attached at the single
                // depth-stencil point.
                Entrypoints.glRenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Depth24Stencil8, size.X, size.Y);
                Entrypoints.glFramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, renderbuffer);
            }
            // Binding the saved handle back means building a framebuffer leaves whatever
            // framebuffer the caller had in use still bound.
            Entrypoints.glBindFramebuffer(FramebufferTarget.Framebuffer, previous);
        }

        public override Int2 Size { get { return _size; } }
        public override bool HasDepth { get { return _hasDepth; } }

        public override void Clear(Float4 color, float depth)
        {
            ClearFramebuffer(GLHandle, color, depth);
        }
    }
}
