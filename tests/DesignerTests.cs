using System;
using System.Linq;
using MiveLix;
using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Uno.Scenes.Designer.Decoration;
using Uno.Scenes.Designer.Gizmos;
using Xunit;

/// The designer parts driven the way a designer host drives them: a ContextManager over the
/// DocumentProxy stand-in, looking from (0, 6, 8) down at the origin in a 200x200 view.
public class DesignerTests
{
    const int Size = 200;

    class View
    {
        public readonly Scene Scene = new Scene();
        public readonly Entity Eye = new Entity();
        public readonly ContextManager Manager;

        public View()
        {
            Application.RenderTarget = new Framebuffer(new Int2(Size, Size), Format.RGBA8888, true);
            Eye.Components.Add(new Transform { Position = new Float3(0, 6, 8), RotationDegrees = new Float3(-36.87f, 0, 0) });
            Eye.Components.Add(new Camera(60, 1, 1, 1000));
            Manager = new ContextManager { DocumentProxy = new DocumentProxy(Scene), DesignerCamera = Eye };
        }

        /// An entity at position under parent that the document's hit test finds (SplinePoint).
        public Entity Add(Node parent, Float3 position)
        {
            var entity = new Entity();
            entity.Components.Add(new Transform { Position = position });
            entity.Components.Add(new SplinePoint());
            parent.Children.Add(entity);
            return entity;
        }

        public Float2 Screen(Float3 p)
        {
            var clip = Vector.TransformCoordinate(p, Eye.Camera.ViewProjection);
            return new Float2((clip.X + 1) * Size / 2, (1 - clip.Y) * Size / 2);
        }

        /// Hovers the first point, presses there, moves through the rest and lets go at the last,
        /// each event handed to send.
        public void Drag(Action<EventType, Float2> send, params Float3[] path)
        {
            send(EventType.PointerMove, Screen(path[0]));
            send(EventType.PointerDown, Screen(path[0]));
            foreach (var p in path.Skip(1))
                send(EventType.PointerMove, Screen(p));
            send(EventType.PointerUp, Screen(path[path.Length - 1]));
        }

        /// Pointer events through the ContextManager.
        public void Send(EventType type, Float2 point)
        {
            var e = new PointerEventArgs(PointerButtons.Left, point, default(Keys));
            if (type == EventType.PointerDown) Manager.OnPointerDown(e);
            else if (type == EventType.PointerMove) Manager.OnPointerMove(e);
            else Manager.OnPointerUp(e);
        }
    }

    static void AssertClose(Float3 expected, Float3 actual)
    {
        ScenesTests.AssertClose(expected, actual, 1e-3f);
    }

    [Fact]
    public void DraggingTheTranslationGizmoAlongAnAxisOrAPlaneMovesTheSelectionInThoseOnly()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var view = new View();
            var entity = view.Add(view.Scene, new Float3(0));
            view.Scene.Children.Add(new TranslationGizmo { ActiveTransform = entity.Transform });
            Assert.Equal(new object[] { entity }, view.Manager.SelectSingle(view.Screen(new Float3(0))));

            // Along X, with the pointer wandering off the axis.
            view.Drag(view.Send, new Float3(0.75f, 0, 0), new Float3(1.75f, 0.5f, 0.3f));
            Assert.True(entity.Transform.Position.X > 0.5f, "X " + entity.Transform.Position.X);
            Assert.Equal(0, entity.Transform.Position.Y, 4);
            Assert.Equal(0, entity.Transform.Position.Z, 4);

            // The XZ quad, from its middle, by (1, 0, -1).
            var start = entity.Transform.Position;
            view.Drag(view.Send, start + new Float3(0.2f, 0, 0.2f), start + new Float3(1.2f, 0, -0.8f));
            AssertClose(start + new Float3(1, 0, -1), entity.Transform.Position);
        });
    }

    [Fact]
    public void AChildWhoseParentIsAlsoSelectedMovesOnlyWithItsParent()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var view = new View();
            var parent = view.Add(view.Scene, new Float3(0));
            var child = view.Add(parent, new Float3(0, 0, -3));
            var gizmo = new TranslationGizmo { ActiveTransform = parent.Transform };
            // Both selected, which SelectSingle cannot do, so the events go to the gizmo directly.
            var c = new DrawContext();
            c.PushCamera(view.Eye.Camera);
            c.Selection = new object[] { child, parent };
            view.Drag((type, point) =>
            {
                c.EventType = type;
                c.PointCoord = c.AbsolutePointCoord = point;
                gizmo.HandleEvent(c);
            }, new Float3(0.75f, 0, 0), new Float3(1.75f, 0, 0));

            AssertClose(new Float3(1, 0, 0), parent.Transform.Position);
            AssertClose(new Float3(1, 0, -3), child.Transform.AbsolutePosition);
        });
    }

    [Fact]
    public void DraggingARotationRingTurnsTheSelectionAboutThatRingsAxis()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var view = new View();
            var entity = view.Add(view.Scene, new Float3(0));
            view.Scene.Children.Add(new RotationGizmo { ActiveTransform = entity.Transform });
            view.Manager.SelectSingle(view.Screen(new Float3(0)));

            // The ring in the XZ plane is the Y axis'; dragged along it from its 45 degree point.
            var on = new Float3(0.7071f, 0, 0.7071f);
            view.Drag(view.Send, on, on + new Float3(2, 0, -2));
            var q = entity.Transform.AbsoluteRotationQuaternion;
            Assert.True(System.Math.Abs(q.Y) > 0.1f, "no turn about Y: " + q.Y);
            Assert.Equal(0, q.X, 4);
            Assert.Equal(0, q.Z, 4);
            AssertClose(new Float3(0), entity.Transform.Position);

            // The drag's direction on the screen is taken through Helpers.ToScreenSpace, which
            // puts the origin, in the middle of the view, at half the view's size (Y negated).
            var context = new Context();
            context.PushCamera(view.Eye.Camera);
            var centre = Helpers.ToScreenSpace(context, new Float3(0));
            ScenesTests.AssertClose(new Float3(Size / 2, -Size / 2, 0), new Float3(centre.X, centre.Y, 0), 0.01f);
        });
    }

    [Fact]
    public void HoveringAnAxisDrawsItHighlightedAndEmptySpaceHighlightsNothing()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var view = new View();
            var entity = view.Add(view.Scene, new Float3(0));
            view.Scene.Children.Add(new TranslationGizmo { ActiveTransform = entity.Transform });
            Func<Float2, int> yellow = point =>
            {
                view.Send(EventType.PointerMove, point);
                ((Framebuffer)Application.RenderTarget).Clear(new Float4(0, 0, 0, 1), 1);
                view.Manager.Draw();
                var pixels = PipelineTests.Pixels(Size);
                return Enumerable.Range(0, Size * Size).Count(i => pixels[i * 4] > 200 && pixels[i * 4 + 1] > 200 && pixels[i * 4 + 2] < 50);
            };

            Assert.Equal(0, yellow(new Float2(5, 5)));
            Assert.True(yellow(view.Screen(new Float3(0.75f, 0, 0))) > 10, "the hovered X axis is not yellow");
        });
    }

    [Fact]
    public void ContextManagerWithoutADocumentDoesNothing()
    {
        var manager = new ContextManager();
        var e = new PointerEventArgs(PointerButtons.Left, new Float2(1, 1), default(Keys));
        manager.OnPointerDown(e);
        manager.OnPointerMove(e);
        manager.OnPointerUp(e);
        manager.Draw();
        manager.Update();
        manager.FixedUpdate();
        Assert.Empty(manager.SelectSingle(new Float2(1, 1)));
    }

    [Fact]
    public void DecorationsDrawAndImageDecoratorShowsItsImageOnceOneIsSet()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var target = new Framebuffer(new Int2(8, 8), Format.RGBA8888, true);
            target.Clear(new Float4(0.5f, 0.5f, 0.5f, 1), 1);
            Application.RenderTarget = target;
            // Their programs (149, 150) give alpha 0, so the phone frame and the flashed
            // notification leave the frame as it was.
            new IPhone().Draw();
            var notification = new KeyboardNotification();
            notification.Flash();
            notification.Draw();
            Assert.Equal(new byte[] { 128, 128, 128, 255 }, GraphicsTests.Pixel(4, 4));

            var decorator = new ImageDecorator();
            decorator.Draw();
            Assert.Equal(new byte[] { 0, 0, 0, 255 }, GraphicsTests.Pixel(4, 4));
            // A placeholder image of data/: opaque white.
            decorator.Image = "vignette52f784fc.jpg";
            decorator.Draw();
            Assert.Equal(new byte[] { 255, 255, 255, 255 }, GraphicsTests.Pixel(4, 4));
        });
    }
}
