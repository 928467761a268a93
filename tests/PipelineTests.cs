/*
 * Renders small scenes with Uno.Scenes and WowFactory on the GL thread, reads the pixels back and
 * checks colours, packed depth and lighting effects. Place, Cube and Eye build the entity trees.
 * Frame draws a tree through a camera into a fresh 32x32 framebuffer and leaves that framebuffer
 * bound, so Pixels, GraphicsTests.Pixel or Brightness can read it afterwards. Every test calls
 * GLThread.Register inside GLThread.Run. The factory from Factory starts with all its effects off,
 * so each test switches on only the effects it measures.
 */
using System;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using Lorsara.WowFactory;
using Lorsara.WowFactory.GBuffers;
using Uno;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.DefaultMaterials;
using Xunit;

/// Frames drawn with Program.Main's programs into small framebuffers and read back.
public class PipelineTests
{
    /// <summary>
    /// Side of every test target in pixels, which makes the centre pixel (16, 16).
    /// </summary>
    internal const int Size = 32;

    /// <summary>
    /// Adds an entity with a Transform at the given position under parent and returns it, so
    /// callers can attach renderers, cameras or lights.
    /// </summary>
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
        // Cleared to opaque black and depth 1, so anything drawn passes the depth test and pixels
        // nothing covers read as black.
        target.Clear(new Float4(0, 0, 0, 1), 1);
        // The render target is set before drawing and set again after dc.Clear, so whatever the
        // draw rebinds, the readers find this target bound.
        Application.RenderTarget = target;
        var dc = new DrawContext();
        dc.PushCamera(camera);
        if (pass != null) dc.PushPass(pass);
        root.Draw(dc);
        dc.Clear();
        Application.RenderTarget = target;
        return target;
    }

    /// The texel at (x, y) of a Size x Size texture.
    internal static byte[] Texel(Texture2D texture, int x, int y)
    {
        var texels = new byte[Size * Size * 4];
        GL.BindTexture(TextureTarget.Texture2D, texture.GLHandle);
        // Reads the whole of level 0 as RGBA bytes, so the texture must be exactly Size x Size to
        // match the buffer.
        GL.GetTexImage(TextureTarget.Texture2D, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, texels);
        // Four bytes per texel, with rows counted upward from y = 0. For example, (16, 16) starts
        // at byte (16·32 + 16)·4 = 2112.
        var i = (y * Size + x) * 4;
        return new[] { texels[i], texels[i + 1], texels[i + 2], texels[i + 3] };
    }

    /// The 0..1 depth a NormalDepth pixel packs in blue and alpha.
    internal static float Depth(byte[] pixel)
    {
        // Blue holds the coarse part and alpha the fine part. For example, blue 200 and alpha 100
        // give 200/255 + 100/65025 ≈ 0.7859.
        return pixel[2] / 255f + pixel[3] / 255f / 255f;
    }

    [Fact]
    public void MaterialsWriteTheirColourANearerDepthAndTheirGlowInTheirPasses()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            // The placeholder maps (slots 20, 19, 21) are white.
            var mapped = new DefaultMaterial { DiffuseColor = new Float3(0, 1, 0), DiffuseMap = (Texture2D)AppBundleRegistry.Get(20), NormalMap = (Texture2D)AppBundleRegistry.Get(19), SpecularMap = (Texture2D)AppBundleRegistry.Get(21) };
            var colored = new ColoredMaterial { DiffuseColor = new Float3(1, 0.5f, 0) };
            var glowing = new EmissiveMaterial { DiffuseColor = new Float3(0, 0, 1), EmissiveColor = new Float3(1, 1, 0) };
            // Each triple holds a material, the RGB expected at the centre in the diffuse pass,
            // and the RGB expected there in the emissive pass. Green 0.5 is expected as 128
            // because 127.5 rounds up.
            foreach (var material in new Tuple<Material, byte[], byte[]>[]
            {
                Tuple.Create((Material)mapped, new byte[] { 0, 255, 0 }, new byte[] { 0, 0, 0 }),
                Tuple.Create((Material)colored, new byte[] { 255, 128, 0 }, new byte[] { 0, 0, 0 }),
                Tuple.Create((Material)glowing, new byte[] { 0, 0, 255 }, new byte[] { 255, 255, 0 }),
            })
            {
                var scene = new Scene();
                // From (0, 0, 5), looking down -Z, the cube's front face at z = 1 covers the
                // centre pixel.
                var camera = Eye(scene, new Float3(0, 0, 5));
                Cube(scene, new Float3(0), material.Item1);

                Frame(scene, camera, new DiffuseShininessPass());
                Assert.Equal(material.Item2, GraphicsTests.Pixel(Size / 2, Size / 2).Take(3));
                Frame(scene, camera, new EmissivePass());
                Assert.Equal(material.Item3, GraphicsTests.Pixel(Size / 2, Size / 2).Take(3));

                // Begin and End bracket the scene draw, and the depth is then read from
                // NormalDepth's own texture rather than from the bound target.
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
                // Pixels no face covers must read close to 1, the largest value the two channels
                // can pack.
                Assert.True(background > 0.99f, "the background reads as depth " + background + ", not the far plane");
            }
        });
    }

    /// The whole size x size frame of the bound target, RGBA rows from the bottom.
    internal static byte[] Pixels(int size = Size)
    {
        var pixels = new byte[size * size * 4];
        // ReadPixels starts at the bottom-left corner, so offset (y·size + x)·4 addresses pixel
        // (x, y) counted up from the bottom, which is the layout Brightness indexes.
        GL.ReadPixels(0, 0, size, size, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
        return pixels;
    }

    /// The red, green and blue of the frame's pixel where point projects through the camera.
    static int Brightness(byte[] frame, Camera camera, Float3 point)
    {
        // Clip X and Y run from -1 to 1 and are mapped onto 0..Size. For example, clip (0.5,
        // -0.25) lands on pixel (24, 12). The sum of the three channels runs from 0 to 765.
        var clip = Vector.TransformCoordinate(point, camera.ViewProjection);
        int x = (int)((clip.X + 1) / 2 * Size), y = (int)((clip.Y + 1) / 2 * Size);
        var i = (y * Size + x) * 4;
        return frame[i] + frame[i + 1] + frame[i + 2];
    }

    /// A WowFactory with every effect off (no ambient, AO, lights, glow, ramp or depth of field)
    /// under a scene with the camera; the scene's things go under the factory.
    static WowFactory Factory(Scene scene)
    {
        var factory = new WowFactory { AOColor = new Float3(0), AOEnabled = false, BBEnabled = false, LEnabled = false, LShadows = false, GEnabled = false, CCEnabled = false, DOFEnabled = false };
        scene.Children.Add(factory);
        return factory;
    }

    static Entity Turned(Entity entity, Float3 degrees)
    {
        // Sets the transform's rotation in degrees and returns the same entity, so calls can be
        // nested.
        entity.Transform.RotationDegrees = degrees;
        return entity;
    }

    [Fact]
    public void PointLightBrightensTheFaceTurnedToItOnly()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            // Sees the cube's +Z face on the left and its +X face on the right.
            var camera = Eye(scene, new Float3(4, 0, 4));
            // Turning +45° about Y swings the -Z forward direction toward -X, so from (4, 0, 4)
            // the camera faces the origin.
            Turned(camera.Entity, new Float3(0, 45, 0));
            var factory = Factory(scene);
            factory.LEnabled = true;
            Cube(factory, new Float3(0), new ColoredMaterial { DiffuseColor = new Float3(1) });
            // The light at x = 5 faces the +X face. Seen from the +Z face at (0.3, 0, 1), it lies
            // behind that face's plane, so that face gets no direct light.
            Place(factory, new Float3(5, 0, 0)).Components.Add(new PointLight { Radius = 20 });

            Frame(scene, camera);
            var frame = Pixels();
            // (1, 0, 0.3) lies on the +X face and (0.3, 0, 1) on the +Z face, and both points are
            // visible from the camera.
            var lit = Brightness(frame, camera, new Float3(1, 0, 0.3f));
            var away = Brightness(frame, camera, new Float3(0.3f, 0, 1));
            Assert.True(lit > away + 100, "face to the light " + lit + ", face away " + away);
        });
    }

    [Fact]
    public void EnvironmentLightAddsItsMapScaledByItsMultiplier()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            var camera = Eye(scene, new Float3(0, 0, 5));
            var factory = Factory(scene);
            factory.LEnabled = true;
            Cube(factory, new Float3(0), new ColoredMaterial { DiffuseColor = new Float3(1) });
            // A white map: its six faces side by side.
            var file = System.IO.Path.GetTempFileName();
            using (var strip = new System.Drawing.Bitmap(6, 1))
            {
                for (int x = 0; x < 6; x++) strip.SetPixel(x, 0, System.Drawing.Color.White);
                strip.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            var light = new EnvironmentLight { EnvironmentMap = new TextureCube(file) };
            System.IO.File.Delete(file);
            Place(factory, new Float3(0)).Components.Add(light);
            // Each call redraws the whole frame and returns the red channel of the centre pixel.
            Func<int> centre = () => { Frame(scene, camera); return GraphicsTests.Pixel(Size / 2, Size / 2)[0]; };

            light.Multiplier = 0.5f;
            var half = centre();
            light.Multiplier = 0.25f;
            var quarter = centre();
            Assert.True(half > 50, "the map adds " + half);
            // Halving the multiplier must halve what the map adds. For example, if half is 120,
            // quarter must fall in 58..62, where the ±2 covers 8-bit rounding.
            Assert.InRange(quarter, half / 2 - 2, half / 2 + 2);
        });
    }

    [Fact]
    public void ShadowCastingSpotLightDarkensWhatAnOccluderHides()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            var camera = Eye(scene, new Float3(0, 6, 8));
            // tan 36.87° = 6/8, so pitching down by that angle points the camera at (0, 6, 8)
            // straight at the origin.
            Turned(camera.Entity, new Float3(-36.87f, 0, 0));
            var factory = Factory(scene);
            factory.LEnabled = true;
            factory.LShadows = true;
            var white = new ColoredMaterial { DiffuseColor = new Float3(1) };
            // Scaling the unit cube makes a floor 20 × 0.2 × 20 whose top lies at y = 0.1, where
            // both sampled points sit.
            Cube(factory, new Float3(0), white).Transform.Scaling = new Float3(10, 0.1f, 10);
            Cube(factory, new Float3(0, 15, 0), white);
            // A pitch of -90° turns the spot light to face straight down, across the occluder that
            // spans y 14..16.
            var spot = Turned(Place(factory, new Float3(0, 30, 0)), new Float3(-90, 0, 0));
            spot.Components.Add(new SpotLight { CastShadow = true, Extent = 45, Range = 100 });

            Frame(scene, camera);
            var frame = Pixels();
            // Light at height 30 passing the occluder's top corner (x = 1, y = 16) reaches the
            // floor at about 29.9/14 ≈ 2.14, so x = 0 lies in shadow and x = 4 does not.
            var hidden = Brightness(frame, camera, new Float3(0, 0.1f, 0));
            var lit = Brightness(frame, camera, new Float3(4, 0.1f, 0));
            Assert.True(lit > hidden + 100, "lit floor " + lit + ", hidden floor " + hidden);
        });
    }

    [Fact]
    public void EachEffectChangesTheFrameWhenOnAndNotWhenOff()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            var camera = Eye(scene, new Float3(0, 6, 8));
            Turned(camera.Entity, new Float3(-36.87f, 0, 0));
            var factory = Factory(scene);
            factory.AOColor = new Float3(0.5f);
            factory.LEnabled = true;
            factory.DOFFocusRange = 1;
            factory.CCTexture = (Texture2D)AppBundleRegistry.Get(18);
            Cube(factory, new Float3(0), new ColoredMaterial { DiffuseColor = new Float3(1) }).Transform.Scaling = new Float3(10, 0.1f, 10);
            Cube(factory, new Float3(0, 1, 0), new EmissiveMaterial { DiffuseColor = new Float3(1), EmissiveColor = new Float3(1, 0, 0) });
            Place(factory, new Float3(3, 3, 3)).Components.Add(new PointLight { Radius = 20 });
            Func<byte[]> draw = () => { Frame(scene, camera); return Pixels(); };

            // Switched on one after another (the blur smooths the occlusion, so it goes with AO),
            // then off again in reverse order.
            var switches = new Action<bool>[] { on => factory.AOEnabled = on, on => factory.BBEnabled = on, on => factory.GEnabled = on, on => factory.DOFEnabled = on, on => factory.CCEnabled = on };
            // frames[k] is the frame drawn with the first k switches on.
            var frames = new[] { draw() };
            foreach (var turn in switches)
            {
                turn(true);
                frames = frames.Concat(new[] { draw() }).ToArray();
                // Every effect, once switched on, must change at least one byte of the frame.
                Assert.NotEqual(frames[frames.Length - 2], frames[frames.Length - 1]);
            }
            for (int i = switches.Length - 1; i >= 0; i--)
            {
                // Switching effect i off must restore frames[i] byte for byte, so an effect that
                // is off leaves no trace on the frame.
                switches[i](false);
                Assert.Equal(frames[i], draw());
            }
        });
    }

    [Fact]
    public void GlowAddsItsLevelsWeightedByTheirShares()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            // The cube's face at z = -5 spans ±10, and at that distance a 90° view only reaches
            // ±5, so the glow fills every pixel.
            var camera = Eye(scene, new Float3(0, 0, 0));
            var factory = Factory(scene);
            factory.GEnabled = true;
            // Fills the frame with a glow of (0.2, 0.4, 0.6) over a black lit image.
            Cube(factory, new Float3(0, 0, -15), new EmissiveMaterial { DiffuseColor = new Float3(0), EmissiveColor = new Float3(0.2f, 0.4f, 0.6f) }).Transform.Scaling = new Float3(10);

            Frame(scene, camera);
            // The sharp image and its three blurred levels, each the glow, at 0.2 + 0.3 + 0.4 + 0.5: (71, 143, 214).
            var pixel = GraphicsTests.Pixel(Size / 2, Size / 2);
            // Red works out as 0.2 × (0.2 + 0.3 + 0.4 + 0.5) = 0.28 of 255 ≈ 71, and each channel
            // is allowed ±3 around its value.
            Assert.InRange(pixel[0], 68, 74);
            Assert.InRange(pixel[1], 140, 146);
            Assert.InRange(pixel[2], 211, 217);
        });
    }
}
