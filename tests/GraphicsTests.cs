/*
 * GL drawing tests, each run on the GL thread through GLThread.Run. Draws go into a fresh 8x8
 * framebuffer with depth, and results are read back pixel by pixel. Every triangle uses one shader
 * pair, with attribute pos at location 0 and uniform color at location 1, and its positions go
 * straight to clip space.
 */
using System.Drawing;
using System.IO;
using OpenTK.Graphics.OpenGL;
using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Platform;
using Xunit;
using DrawCall = OpenGL.DrawCall;

public class GraphicsTests
{
    const string VertexShader = "attribute vec3 pos; void main() { gl_Position = vec4(pos, 1.0); }";
    const string FragmentShader = "uniform vec4 color; void main() { gl_FragColor = color; }";

    /// An 8x8 framebuffer with depth, cleared to black and far depth, made the render target.
    static Framebuffer Target()
    {
        // Colour clears to opaque black and depth clears to 1, the far end.
        var target = new Framebuffer(new Int2(8, 8), Format.RGBA8888, true);
        target.Clear(new Float4(0, 0, 0, 1), 1);
        Uno.Application.RenderTarget = target;
        return target;
    }

    /// A DrawCall, after Use(), for a triangle over the lower left half at depth z, in the colour.
    static DrawCall Triangle(float z, Float4 color)
    {
        var draw = new DrawCall(OpenGL.Program.Create(VertexShader, FragmentShader, 1, new[] { "pos", "color" }));
        draw.Use();
        // The corners in clip space cover the half below the diagonal from (1, -1) to (-1, 1).
        var corners = new[] { new Float3(-1, -1, z), new Float3(1, -1, z), new Float3(-1, 1, z) };
        // Stride 12 is three tightly packed floats per corner.
        draw.Attrib(draw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, new VertexBuffer(corners.ToBuffer(), Usage.Immutable), 12, 0);
        draw.Uniform(draw.Program.AttributeAndUniformLocations[1], color);
        return draw;
    }

    internal static byte[] Pixel(int x, int y)
    {
        var pixel = new byte[4];
        // GL counts rows from the bottom, so (1, 1) is near the lower left corner.
        GL.ReadPixels(x, y, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixel);
        return pixel;
    }

    [Fact]
    public void DrawCallDrawsInsideTheTriangleOnly()
    {
        GLThread.Run(() =>
        {
            Target();
            Triangle(0, new Float4(1, 0, 0, 1)).DrawArrays(3);
            // Pixel (1, 1) lies inside the triangle, and (6, 6) lies above its diagonal, outside
            // it.
            Assert.Equal(new byte[] { 255, 0, 0, 255 }, Pixel(1, 1));
            Assert.Equal(new byte[] { 0, 0, 0, 255 }, Pixel(6, 6));
        });
    }

    [Fact]
    public void BlendingWithUnsetFactorsAdds()
    {
        GLThread.Run(() =>
        {
            Target();
            for (int i = 0; i < 2; i++)
            {
                // Two draws of 0.25 add to 0.5, about 127.5 as a byte, so the checked range allows
                // for rounding.
                var draw = Triangle(0, new Float4(0.25f, 0, 0, 0));
                draw.BlendEnabled = true;
                // With depth testing off, the second triangle at the same depth is blended instead
                // of tested.
                draw.DepthTestEnabled = false;
                draw.DrawArrays(3);
            }
            Assert.InRange(Pixel(1, 1)[0], 126, 129);
        });
    }

    /// A program of sources no other test uses, made and let go; a weak reference to it.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static System.WeakReference Unreferenced(out int handle)
    {
        // The NoInlining attribute keeps this program reachable only inside this call, so the
        // collector can take it once the call returns.
        var program = OpenGL.Program.Create(VertexShader, FragmentShader + " ", 1, new[] { "pos", "color" });
        handle = program.GLHandle;
        return new System.WeakReference(program);
    }

    [Fact]
    public void AProgramCollectedIsDeletedWhenItsSourcesAreCreatedAgain()
    {
        GLThread.Run(() =>
        {
            int first;
            var weak = Unreferenced(out first);
            // Collecting and then waiting for finalizers lets the collected program's finalization
            // run before the checks.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            Assert.False(weak.IsAlive);
            var second = OpenGL.Program.Create(VertexShader, FragmentShader + " ", 1, new[] { "pos", "color" });
            // The first program's name is free again, unless GL gave it to one of the new objects.
            Assert.True(!GL.IsProgram(first) || second.GLHandle == first, "program " + first + " is still there");
        });
    }

    [Fact]
    public void DepthTestKeepsTheNearerTriangle()
    {
        GLThread.Run(() =>
        {
            Target();
            // The red triangle at z = -0.5 is nearer than the green one at 0.5, so green fails the
            // depth test.
            Triangle(-0.5f, new Float4(1, 0, 0, 1)).DrawArrays(3);
            Triangle(0.5f, new Float4(0, 1, 0, 1)).DrawArrays(3);
            Assert.Equal(new byte[] { 255, 0, 0, 255 }, Pixel(1, 1));
            var draw = Triangle(0.5f, new Float4(0, 1, 0, 1));
            // With the test off, green draws over red whatever its depth.
            draw.DepthTestEnabled = false;
            draw.DrawArrays(3);
            Assert.Equal(new byte[] { 0, 255, 0, 255 }, Pixel(1, 1));
        });
    }

    [Fact]
    public void WriteMasksAreOnAgainAfterADraw()
    {
        GLThread.Run(() =>
        {
            var target = Target();
            var draw = Triangle(0, new Float4(1, 0, 0, 1));
            draw.WriteAlpha = false;
            draw.WriteDepth = false;
            draw.DrawArrays(3);
            // Clearing obeys the write masks, so alpha 0 shows up only if the draw turned the
            // alpha mask back on.
            target.Clear(new Float4(0, 0, 1, 0), 1);
            Assert.Equal(new byte[] { 0, 0, 255, 0 }, Pixel(1, 1));
        });
    }

    [Fact]
    public void TextureLoadsFromTheDataDirectory()
    {
        GLThread.Run(() =>
        {
            // The file is written under the working directory's data folder, which the test
            // expects AppBundleCache to read as DataDirectory.
            var file = Path.Combine(Path.GetFullPath("data"), "graphics-test.png");
            using (var image = new Bitmap(3, 2))
            {
                image.SetPixel(0, 0, Color.FromArgb(255, 10, 20, 30));
                image.Save(file);
            }
            var texture = AppBundleCache.LoadTexture2D("graphics-test.png");
            // Deleting the file before the checks shows that the texture already holds its pixels.
            File.Delete(file);
            Assert.Equal(new Int2(3, 2), texture.Size);
            var pixels = new byte[3 * 2 * 4];
            GL.BindTexture(TextureTarget.Texture2D, texture.GLHandle);
            GL.GetTexImage(TextureTarget.Texture2D, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
            // The first four bytes are the image's top-left pixel in RGBA order, with full alpha.
            Assert.Equal(new byte[] { 10, 20, 30, 255 }, new[] { pixels[0], pixels[1], pixels[2], pixels[3] });
        });
    }
}
