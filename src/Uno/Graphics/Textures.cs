using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;
using Entrypoints = OpenGL.Entrypoints;
using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;

namespace Uno.Graphics
{
    public class Texture2D
    {
        public readonly int GLHandle;
        public Int2 Size { get; private set; }

        /// <summary>
        /// Storage of the given size, filled from rows of BGRA bytes when given; the first row is at
        /// texture coordinate 0.
        /// </summary>
        internal Texture2D(Int2 size, byte[] bgra)
        {
            Size = size;
            GLHandle = Entrypoints.glCreateTexture();
            Entrypoints.glBindTexture(TextureTarget.Texture2D, GLHandle);
            Upload(TextureTarget.Texture2D, size, bgra);
        }

        internal static Texture2D Load(string path)
        {
            Int2 size;
            var pixels = ReadImage(path, out size);
            return new Texture2D(size, pixels);
        }

        internal static void Upload(TextureTarget target, Int2 size, byte[] bgra)
        {
            var data = bgra == null ? null : new Buffer(new ByteArrayBufferHandle(bgra));
            // A texture with no data (a framebuffer's) is allocated as RGBA: allocated as BGRA, what is drawn into it is sampled with red and blue exchanged.
            Entrypoints.glTexImage2D(target, 0, PixelFormat.Rgba, size.X, size.Y, 0, data == null ? PixelFormat.Rgba : PixelFormat.Bgra, PixelType.UnsignedByte, data);
        }

        /// <summary>Decodes an image file into rows of BGRA bytes, top row first.</summary>
        internal static byte[] ReadImage(string path, out Int2 size)
        {
            using (var bitmap = new Bitmap(path))
            {
                size = new Int2(bitmap.Width, bitmap.Height);
                var rowBytes = size.X * 4;
                var pixels = new byte[rowBytes * size.Y];
                var data = bitmap.LockBits(new Rectangle(0, 0, size.X, size.Y), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                for (int y = 0; y < size.Y; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * rowBytes, rowBytes);
                bitmap.UnlockBits(data);
                return pixels;
            }
        }
    }

    /// <summary>
    /// Loaded from an image that holds its six square faces side by side, in GL's order: +X, -X,
    /// +Y, -Y, +Z, -Z.
    /// </summary>
    public class TextureCube
    {
        public readonly int GLHandle;

        internal TextureCube(string path)
        {
            Int2 strip;
            var pixels = Texture2D.ReadImage(path, out strip);
            var size = strip.Y;
            var face = new byte[size * size * 4];
            GLHandle = Entrypoints.glCreateTexture();
            Entrypoints.glBindTexture(TextureTarget.TextureCubeMap, GLHandle);
            for (int f = 0; f < 6; f++)
            {
                for (int y = 0; y < size; y++)
                    Array.Copy(pixels, (y * strip.X + f * size) * 4, face, y * size * 4, size * 4);
                Texture2D.Upload(TextureTarget.TextureCubeMapPositiveX + f, new Int2(size, size), face);
            }
        }
    }

    /// <summary>How a texture is filtered and what lies beyond its edges.</summary>
    public struct SamplerState
    {
        internal OpenGL.TextureParameterValue Filter, Wrap;

        SamplerState(OpenGL.TextureParameterValue filter, OpenGL.TextureParameterValue wrap)
        {
            Filter = filter;
            Wrap = wrap;
        }

        public static readonly SamplerState LinearClamp = new SamplerState(OpenGL.TextureParameterValue.Linear, OpenGL.TextureParameterValue.ClampToEdge);
        public static readonly SamplerState NearestClamp = new SamplerState(OpenGL.TextureParameterValue.Nearest, OpenGL.TextureParameterValue.ClampToEdge);
        public static readonly SamplerState LinearWrap = new SamplerState(OpenGL.TextureParameterValue.Linear, OpenGL.TextureParameterValue.Repeat);
    }
}
