/*
 * Checks Uno.Scenes transform hierarchies, camera projection, keyframe sampling, extension
 * properties and light visitors without drawing anything. On the GL thread, it then checks
 * animation timing and DrawContext's render-target stack, framebuffer pool and temporal
 * framebuffers. Each test builds its entities, components or context from scratch. It then asserts
 * on values read back, or for the GL tests on the bound framebuffer and viewport.
 */
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Xunit;

public class ScenesTests
{
    internal static void AssertClose(Float3 expected, Float3 actual, float tolerance = 1e-4f)
    {
        // Compares by the distance between the two vectors, so one tolerance covers all three
        // axes, and the message prints both vectors.
        Assert.True(Vector.Length(expected - actual) < tolerance, $"expected ({expected.X}, {expected.Y}, {expected.Z}), got ({actual.X}, {actual.Y}, {actual.Z})");
    }

    static Transform Place(Entity entity)
    {
        var transform = new Transform();
        entity.Components.Add(transform);
        return transform;
    }

    [Fact]
    public void ChildFollowsItsMovedTurnedAndScaledParent()
    {
        var parent = new Entity();
        var parentTransform = Place(parent);
        parentTransform.Position = new Float3(10, 0, 0);
        parentTransform.RotationDegrees = new Float3(0, 90, 0);
        parentTransform.Scaling = new Float3(2);
        var child = new Entity();
        var transform = Place(child);
        parent.Children.Add(child);
        transform.Position = new Float3(1, 0, 0);

        // Scaled to (2, 0, 0), turned about Y onto (0, 0, -2), then moved.
        AssertClose(new Float3(10, 0, -2), transform.AbsolutePosition);
        // The parent's 90° turn about Y carries forward (-Z) onto -X and right (+X) onto -Z.
        AssertClose(new Float3(-1, 0, 0), transform.AbsoluteForward);
        AssertClose(new Float3(0, 0, -1), transform.AbsoluteRight);

        // Setting the absolute position is undone through the parent. (10, 4, 0) minus (10, 0, 0)
        // is (0, 4, 0), a turn about Y leaves it unchanged, and undoing the scale of 2 gives (0,
        // 2, 0).
        transform.AbsolutePosition = new Float3(10, 4, 0);
        AssertClose(new Float3(0, 2, 0), transform.Position);
        AssertClose(new Float3(10, 4, 0), transform.AbsolutePosition);
    }

    [Fact]
    public void NearAndFarPlanesProjectToDepthMinusOneAndOne()
    {
        var entity = new Entity();
        var transform = Place(entity);
        var camera = new Camera(60, 1.5f, 2, 500) { AutoAspect = false };
        entity.Components.Add(camera);
        transform.Position = new Float3(5, 1, 3);
        transform.RotationDegrees = new Float3(10, 30, 0);

        var eye = transform.AbsolutePosition;
        // Points 2 and 500 along the forward axis lie on the near and far planes, and they must
        // map to depths -1 and 1 whatever the camera's position and turn.
        Assert.Equal(-1, Vector.TransformCoordinate(eye + transform.AbsoluteForward * 2, camera.ViewProjection).Z, 3);
        Assert.Equal(1, Vector.TransformCoordinate(eye + transform.AbsoluteForward * 500, camera.ViewProjection).Z, 3);
        // InverseProjection takes depth 1 back to view space, where the far plane lies at z = -500
        // because the view looks down -Z.
        Assert.Equal(-500, Vector.TransformCoordinate(new Float3(0, 0, 1), camera.InverseProjection).Z, 1);
    }

    [Fact]
    public void SampleHoldsBeforeAndAfterItsKeysAndEasesBetween()
    {
        // Each key has a left value, used when arriving, and a right value, used when leaving. The
        // easing of a segment's start key decides how the segment runs: 0 holds, 1 is linear. At t
        // = 2, halfway from 12 at t = 1 to 20 at t = 3, that gives 16. Before the first key the
        // first left value holds, and from the last key on its right value holds.
        var time = new double[] { 0, 1, 3 };
        var left = new float[] { 5, 10, 20 };
        var right = new float[] { 6, 12, 30 };
        var easing = new[] { 0, 1, 1 };
        var none = new float[3];
        Func<double, float> at = t => AnimationHelpers.Sample(time, left, right, easing, none, none, t);

        Assert.Equal(5, at(-1));
        Assert.Equal(6, at(0.5));
        Assert.Equal(16, at(2));
        Assert.Equal(30, at(3));
        Assert.Equal(30, at(4));

        // Cubic from 0 to 10 over two seconds, leaving at 4 a second and arriving flat.
        Assert.Equal(6, AnimationHelpers.Sample(new double[] { 0, 2 }, new float[] { 0, 10 }, new float[] { 0, 10 },
            new[] { 2, 2 }, new float[] { 0, 0 }, new float[] { 4, 0 }, 1), 4);
    }

    /// <summary>
    /// Records every property that OnExtensionPropertyChanged is called with.
    /// </summary>
    class Watched : Extendable
    {
        public readonly List<object> Changed = new List<object>();
        protected override void OnExtensionPropertyChanged(object property) { Changed.Add(property); }
    }

    [Fact]
    public void ExtensionPropertyDefaultsSetsClearsAndReportsChanges()
    {
        // The default 2 is returned until a value is set, and again after ClearValue. HasValue
        // tells a set value apart from the default, and a value set on one instance does not reach
        // another.
        var property = new ExtensionProperty<Watched, float>(2);
        var watched = new Watched();
        Assert.Equal(2, watched.GetValue(property));
        Assert.False(watched.HasValue(property));

        watched.SetValue(property, 7f);
        Assert.Equal(7, watched.GetValue<Watched, float>(property));
        Assert.True(watched.HasValue(property));
        Assert.False(new Watched().HasValue(property));

        watched.ClearValue(property);
        Assert.Equal(2, watched.GetValue(property));
        Assert.False(watched.HasValue(property));
        // There are exactly two reports, one from SetValue and one from ClearValue; reading with
        // GetValue or HasValue reports nothing.
        Assert.Equal(new object[] { property, property }, watched.Changed);
    }

    class Visitor : ILightVisitor
    {
        public readonly List<string> Visits = new List<string>();
        public void Visit(Light light, Context c) { Visits.Add("Light"); }
        public void Visit(PointLight light, Context c) { Visits.Add("PointLight"); }
        public void Visit(DirectionalLight light, Context c) { Visits.Add("DirectionalLight"); }
        public void Visit(SpotLight light, Context c) { Visits.Add("SpotLight"); }
        public void Visit(EnvironmentLight light, Context c) { Visits.Add("EnvironmentLight"); }
    }

    [Fact]
    public void LightAcceptReachesTheOverloadForItsType()
    {
        var visitor = new Visitor();
        // Each light reaches the overload for its own runtime type, and only the plain Light
        // reaches Visit(Light).
        foreach (var light in new Light[] { new PointLight(), new SpotLight(), new DirectionalLight(), new EnvironmentLight(), new Light() })
            light.Accept(visitor, new Context());
        Assert.Equal(new[] { "PointLight", "SpotLight", "DirectionalLight", "EnvironmentLight", "Light" }, visitor.Visits);
    }

    [Fact]
    public void AnimationAdvancesWhilePlayingAndSamplesEachUpdate()
    {
        GLThread.Run(() =>
        {
            // Frames of a quarter second from a clock of its own.
            GLThread.WithClock(new GLThread.Clock { FrameInterval = 0.25 }, () =>
            {
                var events = new List<string>();
                Animation animation = null;
                // animation is declared first so that the sample callback can read its
                // CurrentTime.
                animation = new Animation(() => events.Add("sample " + animation.CurrentTime));
                animation.Started += () => events.Add("started");
                animation.Stopped += () => events.Add("stopped");

                // Before Play, an update samples at 0 without advancing. While playing, each
                // update advances by the 0.25 frame interval and then samples. After Stop, an
                // update still samples, at the time where the animation stopped.
                animation.Update();
                animation.Play();
                animation.Update();
                animation.Update();
                animation.Stop();
                animation.Update();
                Assert.Equal(new[] { "sample 0", "started", "sample 0.25", "sample 0.5", "stopped", "sample 0.5" }, events);
            });
        });
    }

    static int Binding()
    {
        // Returns the name of the GL framebuffer currently bound, which is compared with a
        // target's GLHandle.
        return GL.GetInteger(GetPName.FramebufferBinding);
    }

    [Fact]
    public void PushAndPopRenderTargetBindAndRestoreTargetAndViewport()
    {
        GLThread.Run(() =>
        {
            var dc = new DrawContext();
            var outer = dc.LockFramebuffer(8, 6, Format.RGBA8888, false);
            Application.RenderTarget = outer;
            // LockRectFramebuffer takes its size from the current render target, here outer's 8 x
            // 6.
            var inner = dc.LockRectFramebuffer(Format.RGBA8888, true);
            Assert.Equal(new Int2(8, 6), inner.Size);

            // Each push binds its target and sizes the viewport to it. Each pop restores the
            // previous target and viewport, ending back at outer with the viewport at (0, 0, 8,
            // 6).
            dc.PushRenderTarget(dc.LockFramebuffer(new Int2(4, 2), Format.RGBA8888, false));
            Assert.Equal(new Int2(4, 2), dc.RenderTarget.Size);
            dc.PushRenderTarget(inner);
            Assert.Equal(inner.GLHandle, Binding());
            dc.PopRenderTarget();
            Assert.Equal(new Int2(4, 2), dc.Viewport.Size);
            dc.PopRenderTarget();
            Assert.Same(outer, dc.RenderTarget);
            Assert.Equal(outer.GLHandle, Binding());
            var viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);
            Assert.Equal(new[] { 0, 0, 8, 6 }, viewport);
        });
    }

    [Fact]
    public void PoolNeverLendsAFramebufferThatIsStillLocked()
    {
        GLThread.Run(() =>
        {
            var dc = new DrawContext();
            var first = dc.LockFramebuffer(3, 5, Format.RGBA8888, true);
            var second = dc.LockFramebuffer(3, 5, Format.RGBA8888, true);
            Assert.NotSame(first, second);
            // A request that differs only in depth gets a different framebuffer, one without a
            // depth buffer.
            Assert.False(dc.LockFramebuffer(3, 5, Format.RGBA8888, false).HasDepth);

            dc.ReleaseFramebuffer(first);
            // Releasing the same framebuffer twice puts it into the pool only once: the next lock
            // gets first back, and the lock after that gets a framebuffer different from both
            // earlier ones.
            dc.ReleaseFramebuffer(first);
            Assert.Same(first, dc.LockFramebuffer(3, 5, Format.RGBA8888, true));
            var third = dc.LockFramebuffer(3, 5, Format.RGBA8888, true);
            Assert.NotSame(first, third);
            Assert.NotSame(second, third);
        });
    }

    [Fact]
    public void TemporalFramebufferGoesBackWhenItsLifeRunsOut()
    {
        GLThread.Run(() =>
        {
            var dc = new DrawContext();
            // Lent with a life of 2, and each dc.Clear takes one away. ExtendLife(1) after the
            // first Clear brings it back to 2, so the framebuffer survives the second Clear and
            // returns to the pool on the third, where the next matching lock finds it.
            var temporal = dc.GetTemporalFramebuffer(5, 3, Format.RGBA8888, false, 2);
            var framebuffer = temporal.Object;
            dc.Clear();
            temporal.ExtendLife(1);
            dc.Clear();
            Assert.True(temporal.HasObject);
            dc.Clear();
            Assert.False(temporal.HasObject);
            Assert.Same(framebuffer, dc.LockFramebuffer(5, 3, Format.RGBA8888, false));
        });
    }
}
