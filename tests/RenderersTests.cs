using System;
using System.Collections.Generic;
using System.Linq;
using Lorsara.WowFactory;
using MiveLix;
using SSAO3;
using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.DefaultMaterials;
using Xunit;

/// The MiveLix renderers, SSAO3's Stats and WowFactory's RenderToTexture drawn into small frames.
public class RenderersTests
{
    const int Size = PipelineTests.Size;

    /// The whole Size x Size frame of root drawn through the camera in the pass.
    static byte[] Frame(Node root, Camera camera, Pass pass = null)
    {
        PipelineTests.Frame(root, camera, pass);
        return PipelineTests.Pixels();
    }

    /// Makes a renderer while the registry holds data at the given slots in place of the blank
    /// placeholders (data/blob0.bin is all zeros), and puts the placeholders back.
    static AnimatedObject Make(Func<AnimatedObject> make, Dictionary<int, object> slots)
    {
        var blank = slots.Keys.ToDictionary(slot => slot, AppBundleRegistry.Get);
        foreach (var slot in slots)
            AppBundleRegistry.Register(slot.Key, slot.Value);
        try { return make(); }
        finally
        {
            foreach (var slot in blank)
                AppBundleRegistry.Register(slot.Key, slot.Value);
        }
    }

    /// count vertices of which the first three are a triangle facing +Z around the origin.
    static VertexBuffer Triangle(int count)
    {
        var positions = new Float3[count];
        positions[0] = new Float3(-2, -2, 0);
        positions[1] = new Float3(2, -2, 0);
        positions[2] = new Float3(0, 2, 0);
        return new VertexBuffer(positions.ToBuffer(), Usage.None);
    }

    /// Where the triangle is at time 0 and at time 1.
    static readonly Float4x4 Rest = Float4x4.Identity, Moved = Matrix.Translation(new Float3(2, 0, 0));
    static readonly Float4x4Key[] Keys = { new Float4x4Key { Time = 0, Value = Rest }, new Float4x4Key { Time = 1, Value = Moved } };

    [Fact]
    public void RenderersDrawTheirMeshesInTheGBufferPassesPosedByAnimationTime()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            // The flower's first three vertices wholly on bone 14, the last bone of clip 0.
            var bones = new byte[19974 * 4];
            var weights = new byte[19974 * 4];
            bones[0] = bones[4] = bones[8] = 14;
            weights[0] = weights[4] = weights[8] = 255;
            var renderers = new[]
            {
                Make(() => new FlowerRenderer(), new Dictionary<int, object> { { 102, new VertexBuffer(bones.ToBuffer(), Usage.None) }, { 104, Triangle(19974) },
                    { 105, new VertexBuffer(weights.ToBuffer(), Usage.None) }, { 101, Keys } }),
                Make(() => new SpikesRenderer(), new Dictionary<int, object> { { 43, Triangle(444) }, { 41, Keys } }),
                // The pebbles' first piece; at 30 frames a second, time 1 is past its second frame.
                Make(() => new PebblesRenderer(), new Dictionary<int, object> { { 64, Triangle(204) }, { 62, new[] { Rest, Moved } } }),
            };
            foreach (var renderer in renderers)
            {
                var scene = new Scene();
                var camera = PipelineTests.Eye(scene, new Float3(0, 0, 5));
                // All three maps, else nothing draws: the flower's, as Program.Main loads them.
                renderer.DiffuseColor = new Float3(1);
                renderer.DiffuseMap = (Texture2D)AppBundleRegistry.Get(25);
                renderer.NormalMap = (Texture2D)AppBundleRegistry.Get(26);
                renderer.SpecularMap = (Texture2D)AppBundleRegistry.Get(27);
                PipelineTests.Place(scene, new Float3(0)).Components.Add(renderer);
                foreach (var pass in new Pass[] { new DiffuseShininessPass(), new NormalDepthPass() })
                {
                    var name = renderer.GetType().Name + " in " + pass.GetType().Name;
                    renderer.AnimationTime = 0;
                    var rest = Frame(scene, camera, pass);
                    Assert.False(rest.SequenceEqual(Frame(new Scene(), camera, pass)), name + " draws nothing");
                    renderer.AnimationTime = 1;
                    Assert.False(rest.SequenceEqual(Frame(scene, camera, pass)), name + " draws the same at times 0 and 1");
                }
            }
        });
    }

    /// The rows of the frame, bottom first, that the graph's blue line crosses.
    static int[] BlueRows(byte[] pixels)
    {
        return Enumerable.Range(0, Size).Where(y => Enumerable.Range(0, Size).Any(x =>
            pixels[(y * Size + x) * 4] == 0 && pixels[(y * Size + x) * 4 + 1] == 0 && pixels[(y * Size + x) * 4 + 2] == 255)).ToArray();
    }

    [Fact]
    public void StatsGraphsTheFrameTimesOfItsUpdates()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            // Frames of a clock of its own.
            var clock = new GLThread.Clock();
            GLThread.WithClock(clock, () =>
            {
                Func<double, int[]> graph = seconds =>
                {
                    // Two seconds of frames, of which the last second is graphed. With Scale 16 a
                    // frame of s seconds is drawn 256 s rows up; the reference lines of 1 fps are
                    // far above the top. The graph is in clip space, so no camera.
                    var stats = new Stats { Enabled = true, LookBack = 1, Scale = 16, RedFps = 1, GreenFps = 1 };
                    for (clock.FrameTime = 10; clock.FrameTime < 12; clock.FrameTime += seconds)
                        stats.Update();
                    return BlueRows(Frame(stats, null));
                };
                Assert.Equal(new[] { 12 }, graph(1 / 20.0));
                Assert.Equal(new[] { 25 }, graph(1 / 10.0));
            });
        });
    }

    [Fact]
    public void RenderToTextureDrawsItsChildrenIntoItsOwnFramebufferAtScaleOfTheTarget()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var scene = new Scene();
            var camera = PipelineTests.Eye(scene, new Float3(0, 0, 5));
            var renderToTexture = new RenderToTexture { Scale = new Float2(0.5f) };
            scene.Children.Add(renderToTexture);
            PipelineTests.Cube(renderToTexture, new Float3(0), new ColoredMaterial { DiffuseColor = new Float3(1, 0.5f, 0) });

            PipelineTests.Frame(scene, camera, new DiffuseShininessPass());
            Assert.Equal(new byte[] { 0, 0, 0, 255 }, GraphicsTests.Pixel(Size / 2, Size / 2));
            Assert.Equal(new Int2(Size / 2, Size / 2), renderToTexture.Texture.Size);
            Application.RenderTarget = renderToTexture.Framebuffer;
            var cube = GraphicsTests.Pixel(Size / 4, Size / 4);
            Assert.Equal(255, cube[0]);
            Assert.InRange(cube[1], 126, 129);
            Assert.Equal(0, cube[2]);
        });
    }

    [Fact]
    public void SpotLightReadsShadowMapDepthBias()
    {
        var light = new SpotLight();
        Assert.Equal(2, light.ShadowMapDepthBias);
        light.SetValue(ShadowMap.DepthBias, 0.5f);
        Assert.Equal(0.5f, light.ShadowMapDepthBias);
    }
}
