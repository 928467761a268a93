/*
 * Runs the demo's MiveLix components inside a real FlowerScene_App on the GL thread. WithApp
 * builds the app after Program.Main's registrations, reads its private scene by reflection and
 * points rendering at a 32x32 framebuffer, all while a test-owned clock stands in for the host's.
 * Each test then feeds window events or sets component properties, steps with Frame, and checks
 * transforms, crystals, the audio channel or light colours.
 */
using System;
using System.Linq;
using System.Reflection;
using MiveLix;
using Uno;
using Uno.Audio;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Xunit;

/// The MiveLix components in the demo's scene as the program builds it: a FlowerScene_App over
/// Program.Main's registrations, fed the window's events, with frames of a clock of the test's own.
public class ComponentsTests
{
    /// Runs body with a new app, its scene and the clock, then gives the host's clock back.
    static void WithApp(Action<FlowerScene_App, FlowerScene, GLThread.Clock> body)
    {
        // Everything here touches GL and the window, so it runs on the thread that owns the
        // context; Run rethrows any failure on the test's thread.
        GLThread.Run(() =>
        {
            GLThread.Register();
            // A quarter-second interval turns per-second rates into round numbers: at 100 units a
            // second one frame moves 25 units.
            var clock = new GLThread.Clock { FrameInterval = 0.25 };
            GLThread.WithClock(clock, () =>
            {
                var app = new FlowerScene_App();
                // _scene is private; reflection hands the tests the same scene instance the app
                // updates and draws.
                var scene = (FlowerScene)typeof(FlowerScene_App).GetField("_scene", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
                Application.RenderTarget = new Framebuffer(new Int2(32, 32), Format.RGBA8888, true);
                body(app, scene, clock);
            });
        });
    }

    /// <summary>
    /// Update then Draw, as one frame of the app; Frame does not advance clock.FrameTime, so tests
    /// that need time to pass move it themselves.
    /// </summary>
    static void Frame(FlowerScene_App app)
    {
        app.Update();
        app.Draw();
    }

    static void AssertClose(Float3 expected, Float3 actual)
    {
        // Positions may differ by up to 1e-3 per axis.
        ScenesTests.AssertClose(expected, actual, 1e-3f);
    }

    [Fact]
    public void HoldingWMovesTheCameraForwardOnceAFrameAt100UnitsASecond()
    {
        WithApp((app, scene, clock) =>
        {
            var camera = scene.Camera1Transform;
            var start = camera.AbsolutePosition;
            var forward = camera.AbsoluteForward;
            // W is held for two frames (2 x 0.25 s x 100 = 50 units) and released before the
            // third, which must add nothing.
            Application.Window.OnKeyDown(new KeyEventArgs(Keys.W));
            Frame(app);
            Frame(app);
            Application.Window.OnKeyUp(new KeyEventArgs(Keys.W));
            Frame(app);
            // Two frames of a quarter second each, the third with W up.
            AssertClose(start + forward * 50, camera.AbsolutePosition);
        });
    }

    [Fact]
    public void DraggingTurnsTheCameraFromThePressPointByOneRadianPer400Pixels()
    {
        WithApp((app, scene, clock) =>
        {
            var camera = scene.Camera1Transform;
            var start = camera.RotationQuaternion;
            // The angle between two unit quaternions is twice the arc cosine of their dot product.
            Func<double> turned = () =>
            {
                var q = camera.RotationQuaternion;
                // Abs treats q and -q as the same rotation; Min keeps rounding above 1 from making
                // Acos return NaN.
                return 2 * System.Math.Acos(System.Math.Min(1, System.Math.Abs(start.X * q.X + start.Y * q.Y + start.Z * q.Z + start.W * q.W)));
            };
            var window = Application.Window;
            window.OnPointerDown(new PointerEventArgs(PointerButtons.Left, new Float2(100, 100), default(Keys)));
            window.OnPointerMove(new PointerEventArgs(PointerButtons.Left, new Float2(300, 100), default(Keys)));
            // Both moves are measured from the press at x 100, so the total is 400 pixels, one
            // radian.
            window.OnPointerMove(new PointerEventArgs(PointerButtons.Left, new Float2(500, 100), default(Keys)));
            Assert.Equal(1, turned(), 3);
            window.OnPointerUp(new PointerEventArgs(PointerButtons.Left, new Float2(500, 100), default(Keys)));
            // With the button up, moving on to x 900 must not turn the camera further.
            window.OnPointerMove(new PointerEventArgs(PointerButtons.None, new Float2(900, 100), default(Keys)));
            Assert.Equal(1, turned(), 3);
        });
    }

    [Fact]
    public void ShakerWithAmountZeroStaysAtTheOriginAndOtherwiseShakesItsChildren()
    {
        WithApp((app, scene, clock) =>
        {
            var shaker = scene.Shaker1;
            // Amount starts at zero, so a frame leaves the shaker at the origin.
            Frame(app);
            AssertClose(new Float3(0), shaker.Transform.Position);

            shaker.Amount = 2;
            shaker.Update();
            var position = shaker.Transform.Position;
            Assert.True(Vector.Length(position) > 0);
            // The shake is non-zero but stays within plus or minus Amount on every axis.
            Assert.All(new[] { position.X, position.Y, position.Z }, v => Assert.InRange(v, -2, 2));
            // Child 2's absolute position must match the shaker's offset, so its children move
            // with it.
            AssertClose(position, ((Entity)shaker.Children[2]).Transform.AbsolutePosition);
        });
    }

    [Fact]
    public void GrowingStuffAtGrowthOneLaysItsCrystalsAlongItsSplineInOrder()
    {
        WithApp((app, scene, clock) =>
        {
            var growing = scene.GrowingStuff1;
            for (int i = 0; i < scene.Spline.Children.Count; i++)
                ((Entity)scene.Spline.Children[i]).Transform.Position = new Float3(10 * i, 0, 0);
            growing.Growth = 1;
            growing.GrowthSharpness = 10;
            growing.Density = 1;
            growing.Update();
            Func<int, Transform> crystal = i => ((Entity)growing.Children[i]).Transform;
            // With Density 1 crystal i sits 0.1 i along the spline; the first 70 lie between its
            // first and last point, each further along than the one before.
            for (int i = 0; i < 70; i++)
            {
                AssertClose(growing.SampleSpline(0.1f * i), crystal(i).Position);
                Assert.True(i == 0 || crystal(i).Position.X > crystal(i - 1).Position.X, "crystal " + i + " is out of order");
                Assert.True(crystal(i).Scaling.X > 0, "crystal " + i + " has not grown");
            }
            // Crystal 60 is at parameter 6, six 10-unit segments along, so X is 60.
            Assert.Equal(60, crystal(60).Position.X, 3);

            var third = crystal(3).Position;
            growing.Offset = 3;
            growing.Update();
            // Offset 3 shifts the crystals by three places: crystal 0 now sits where crystal 3
            // was.
            AssertClose(third, crystal(0).Position);
            growing.Growth = 0;
            growing.Update();
            // At growth 0 every one of the first 100 crystals has zero scale.
            Assert.All(Enumerable.Range(0, 100), i => Assert.Equal(0, crystal(i).Scaling.X));
        });
    }

    [Fact]
    public void MusicPlayerSetsUpTheWindowAndItsChannelFollowsTheAnimation()
    {
        WithApp((app, scene, clock) =>
        {
            var window = Application.Window;
            Assert.Equal("Lorsara - Expontential Growth", window.Title);
            Assert.True(window.Fullscreen);
            Assert.Equal(PointerCursor.None, window.Cursor);

            // _channel is private to MusicPlayer; reflection reads it to observe pause state and
            // position.
            var channel = (Channel)typeof(MusicPlayer).GetField("_channel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene.MusicPlayer1);
            // The scene plays its animation once it is built.
            Assert.False(channel.Pause);
            scene.Animation1.Stop();
            Assert.True(channel.Pause);
            // After the stop, the time is moved and play resumes; the channel must follow to 12.5
            // s, and up to 13 allows for audio played since.
            scene.Animation1.CurrentTime = 12.5;
            scene.Animation1.Play();
            Assert.False(channel.Pause);
            Assert.InRange(channel.Position, 12.5, 13);
        });
    }

    [Fact]
    public void FlickerKeepsItsLightsBetweenPointEightAndOneOfTheirBase()
    {
        WithApp((app, scene, clock) =>
        {
            // PointLight3's colour is its own; PointLight2's is keyed, so the animation writes its
            // base (white) again every frame. PointLight3 is given a second light of its own.
            var second = new PointLight();
            scene.PointLight3.Components.Add(second);
            // First<PointLight> is each entity's original light; the added one comes second on
            // PointLight3.
            var lights = new[] { scene.PointLight3.Components.First<PointLight>(), second, scene.PointLight2.Components.First<PointLight>() };
            var seen = new System.Collections.Generic.List<float>();
            for (int frame = 0; frame < 20; frame++)
            {
                // Moving the frame time each frame gives the flicker time to vary.
                clock.FrameTime += clock.FrameInterval;
                Frame(app);
                seen.AddRange(lights.Select(light => light.Color.X));
            }
            // Every sampled red value stays within 0.8 to 1, with a 1e-4 margin for rounding.
            Assert.All(seen, red => Assert.InRange(red, 0.8f - 1e-4f, 1 + 1e-4f));
            // A spread above 0.05 across the 60 samples shows the colours actually change.
            Assert.True(seen.Max() - seen.Min() > 0.05f, "the lights do not flicker");
        });
    }
}
