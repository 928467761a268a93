/*
 * Loads bundle assets by file name from the platform's data directory. ProvideStaticImplementation
 * must run first, because every load goes through _platform. Each call reads the file again, and
 * nothing is kept between calls.
 */
using System.IO;
using Uno.Audio;
using Uno.Content.Fonts;
using Uno.Graphics;

namespace Uno.Platform
{
    /// <summary>Reads each file of the app bundle from the host's DataDirectory.</summary>
    public static class AppBundleCache
    {
        static IApplicationPlatform _platform;

        public static void ProvideStaticImplementation(IApplicationPlatform platform)
        {
            _platform = platform;
        }

        /// <summary>
        /// Path.Combine returns filename alone when it is rooted, so an absolute name is used
        /// without DataDirectory.
        /// </summary>
        static string PathOf(string filename)
        {
            return Path.Combine(_platform.DataDirectory, filename);
        }

        public static string LoadText(string filename)
        {
            return File.ReadAllText(PathOf(filename));
        }

        /// <summary>
        /// Reads the whole file into memory; sounds, font faces, vertex buffers and index buffers
        /// are all built on this buffer.
        /// </summary>
        public static Buffer LoadBuffer(string filename)
        {
            return new Buffer(new ByteArrayBufferHandle(File.ReadAllBytes(PathOf(filename))));
        }

        public static Sound LoadSound(string filename, PlayHint hint)
        {
            return new Sound(LoadBuffer(filename), hint);
        }

        /// <summary>
        /// Textures are loaded from the full path instead of from a buffer.
        /// </summary>
        public static Texture2D LoadTexture2D(string filename)
        {
            return Texture2D.Load(PathOf(filename));
        }

        public static TextureCube LoadTextureCube(string filename)
        {
            return new TextureCube(PathOf(filename));
        }

        public static FontFace LoadFontFace(string filename)
        {
            return new FontFace(LoadBuffer(filename));
        }

        public static VertexBuffer LoadVertexBuffer(string filename)
        {
            return new VertexBuffer(LoadBuffer(filename), Usage.Immutable);
        }

        public static IndexBuffer LoadIndexBuffer(string filename)
        {
            return new IndexBuffer(LoadBuffer(filename), Usage.Immutable);
        }
    }
}
