using System;
using OpenTK.Graphics.OpenGL;
using Lorsara.WowFactory;
using Lorsara.WowFactory.GBuffers;
using Uno;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Scenes.DefaultMaterials;
using Xunit;

/// Frames drawn with Program.Main's programs into small framebuffers and read back.
public class PipelineTests
{
    internal const int Size = 32;

    internal static Entity Place(Node parent, Float3 position)
    {
        var entity = new Entity();
        entity.Components.Add(new Transform { Position = position });
        parent.Children.Add(entity);
        return entity;
    }

    /// A unit cube (half size 1) at position with the material.
    internal static Entity Cube(Node parent, Float3 position, Material material)
    {
        var entity = Place(parent, position);
        entity.Components.Add(new MeshRenderer { Mesh = new Mesh(MeshGenerator.CreateCube(new Float3(0), 1)), Material = material });
        return entity;
    }

    /// A camera at position looking down -Z, 90 degrees wide, near 1, far 100.
    internal static Camera Eye(Node parent, Float3 position)
    {
        var camera = new Camera(90, 1, 1, 100);
        Place(parent, position).Components.Add(camera);
        return camera;
    }

    /// Draws root through the camera into a fresh Size x Size target, in the pass if one is given,
    /// and leaves that target bound for Pixel.
    internal static Framebuffer Frame(Node root, Camera camera, Pass pass = null)
    {
        var target = new Framebuffer(new Int2(Size, Size), Format.RGBA8888, true);
        target.Clear(new Float4(0, 0, 0, 1), 1);
        Application.RenderTarget = target;
        var dc = new DrawContext();
        dc.PushCamera(camera);
        if (pass != null) dc.PushPass(pass);
        root.Draw(dc);
        dc.Clear();
        Application.RenderTarget = target;
        return target;
    }

    internal static byte[] Pixel(int x, int y)
    {
        var pixel = new byte[4];
        GL.ReadPixels(x, y, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixel);
        return pixel;
    }

    /// The texel at (x, y) of a Size x Size texture.
    internal static byte[] Texel(Texture2D texture, int x, int y)
    {
        var texels = new byte[Size * Size * 4];
        GL.BindTexture(TextureTarget.Texture2D, texture.GLHandle);
        GL.GetTexImage(TextureTarget.Texture2D, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, texels);
        var i = (y * Size + x) * 4;
        return new[] { texels[i], texels[i + 1], texels[i + 2], texels[i + 3] };
    }

    /// The 0..1 depth a NormalDepth pixel packs in blue and alpha.
    internal static float Depth(byte[] pixel)
    {
        return pixel[2] / 255f + pixel[3] / 255f / 255f;
    }

    [Fact]
    public void ColoredMaterialWritesItsColourAndANearerDepthThanTheBackground()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            var camera = Eye(scene, new Float3(0, 0, 5));
            Cube(scene, new Float3(0), new ColoredMaterial { DiffuseColor = new Float3(1, 0.5f, 0) });

            Frame(scene, camera, new DiffuseShininessPass());
            var colour = Pixel(Size / 2, Size / 2);
            Assert.Equal(255, colour[0]);
            Assert.InRange(colour[1], 126, 129);
            Assert.Equal(0, colour[2]);

            var normalDepth = new NormalDepth();
            var dc = new DrawContext();
            dc.PushCamera(camera);
            Application.RenderTarget = new Framebuffer(new Int2(Size, Size), Format.RGBA8888, true);
            normalDepth.Begin(dc);
            scene.Draw(dc);
            normalDepth.End(dc);
            var cube = Depth(Texel(normalDepth.Texture, Size / 2, Size / 2));
            var background = Depth(Texel(normalDepth.Texture, 0, 0));
            Assert.True(cube < background, "cube " + cube + ", background " + background);
            Assert.True(background > 0.99f, "the background reads as depth " + background + ", not the far plane");
        });
    }
}
