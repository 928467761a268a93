/*
 * Lays out, draws and drives Uno.UI elements on the GL thread, then checks placement, content
 * fitting, pointer capture, draw caching, design-mode gizmo drags and text-size limits. Target
 * binds a new framebuffer as the render target and returns a fresh DrawContext, so a root element
 * drawn next takes that framebuffer's size. AssertPlaced then reads the position and size that the
 * draw laid out. The event tests fill a single Context with the same point in PointCoord and
 * AbsolutePointCoord and pass it to the root's HandleEvent.
 */
using System;
using System.Collections.Generic;
using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.UI;
using Uno.UI.Gizmos;
using Xunit;

/// Uno.UI laid out, drawn and handled as a root element is: drawn into a render target whose size
/// it takes, its events given in that target's pixels.
public class UITests
{
    static DrawContext Target(int width, int height)
    {
        Application.RenderTarget = new Framebuffer(new Int2(width, height), Format.RGBA8888, true);
        return new DrawContext();
    }

    static void AssertPlaced(UIElement element, float x, float y, float width, float height)
    {
        // The four numbers are compared as one array, so a failure shows all of them together.
        Assert.Equal(new[] { x, y, width, height }, new[] { element.ActualPosition.X, element.ActualPosition.Y, element.ActualSize.X, element.ActualSize.Y });
    }

    /// <summary>
    /// A width or height of 0 leaves that size unset, so the child stretches across its slot in
    /// that direction.
    /// </summary>
    static UIElement Docked(DockPanel panel, Dock dock, float width = 0, float height = 0)
    {
        var child = new UIElement();
        child.SetValue(DockPanel.Dock, dock);
        if (width > 0) child.Width = width;
        if (height > 0) child.Height = height;
        panel.Children.Add(child);
        return child;
    }

    [Fact]
    public void DockPanelDocksEachEdgeInTurnAndTheLastChildFills()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var panel = new DockPanel();
            var top = Docked(panel, Dock.Top, height: 50);
            var left = Docked(panel, Dock.Left, width: 100);
            var right = Docked(panel, Dock.Right, width: 60);
            var bottom = Docked(panel, Dock.Bottom, height: 40);
            var fill = Docked(panel, Dock.Left);
            panel.Draw(Target(800, 600));

            // Each child docks against what the earlier children left. Top takes 50 of the 600,
            // left takes 100 below that, right takes 60 from x = 740, and bottom takes 40 from y =
            // 560 between them. The last child fills the rest, 640 x 510 at (100, 50), whatever
            // its Dock says.
            AssertPlaced(panel, 0, 0, 800, 600);
            AssertPlaced(top, 0, 0, 800, 50);
            AssertPlaced(left, 0, 50, 100, 550);
            AssertPlaced(right, 740, 50, 60, 550);
            AssertPlaced(bottom, 100, 560, 640, 40);
            AssertPlaced(fill, 100, 50, 640, 510);
        });
    }

    [Fact]
    public void MarginsSizeCapsAndAlignmentsPlaceAChildInItsSlot()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var panel = new DockPanel();
            Docked(panel, Dock.Top, height: 50);
            // The filling child's slot is (0, 50) to (800, 600).
            var child = Docked(panel, Dock.Left, 200, 100);
            var dc = Target(800, 600);
            panel.Draw(dc);
            AssertPlaced(child, 0, 50, 200, 100);

            // Margins are left, top, right and bottom: a left of 10 and a top of 20 shift the
            // child to (10, 70), and its size stays 200 x 100 because both dimensions are set.
            child.Margin = new Float4(10, 20, 30, 40);
            panel.Draw(dc);
            AssertPlaced(child, 10, 70, 200, 100);
            // Laid out again by itself, in the same slot.
            child.InvalidateLayout();
            child.Draw(dc);
            AssertPlaced(child, 10, 70, 200, 100);

            // Centred in what the margins leave of the slot: (10, 70) to (770, 560).
            child.HorizontalAlignment = HorizontalAlignment.Center;
            child.VerticalAlignment = VerticalAlignment.Center;
            panel.Draw(dc);
            // Centring works out as x = 10 + (760 − 200)/2 = 290 and y = 70 + (490 − 100)/2 = 265.
            AssertPlaced(child, 290, 265, 200, 100);

            child.Margin = new Float4(0);
            panel.Draw(dc);
            // Without margins: (800 − 200)/2 = 300 across, and 50 + (550 − 100)/2 = 275 down.
            AssertPlaced(child, 300, 275, 200, 100);

            child.HorizontalAlignment = HorizontalAlignment.Right;
            child.VerticalAlignment = VerticalAlignment.Bottom;
            panel.Draw(dc);
            // Right and bottom alignment put the child's far edges on the slot's: 800 − 200 = 600
            // and 600 − 100 = 500.
            AssertPlaced(child, 600, 500, 200, 100);
        });
    }

    /// Content of 100x50.
    class Presenter : ContentPresenter
    {
        public override Float2 ContentSize { get { return new Float2(100, 50); } }
        /// <summary>
        /// Returns the presented position, size, UV position and UV size, in that order.
        /// </summary>
        public Float2[] Presented { get { return new[] { PresentPosition, PresentSize, PresentUVPosition, PresentUVSize }; } }
    }

    [Fact]
    public void ContentPresenterFitsItsContentByEachModeAndSnapsToPixels()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var presenter = new Presenter();
            Func<FitMode, Float2[]> fit = mode =>
            {
                presenter.FitMode = mode;
                // In 200 x 200, the 2:1 content keeps 100 x 50 with ActualSize, fills the width as
                // 200 x 100 with Horizontal, and fills everything with Stretch. With Vertical it
                // would be 400 wide at full height, so it is cropped.
                presenter.Measure(new Float2(200, 200));
                return presenter.Presented;
            };
            Assert.Equal(new Float2(100, 50), fit(FitMode.ActualSize)[1]);
            Assert.Equal(new Float2(200, 100), fit(FitMode.Horizontal)[1]);
            Assert.Equal(new Float2(200, 200), fit(FitMode.Stretch)[1]);
            // Wider than the space: cropped to it, showing the left half of the content.
            Assert.Equal(new[] { new Float2(0), new Float2(200, 200), new Float2(0), new Float2(0.5f, 1) }, fit(FitMode.Vertical));
            // Content wider than the space fits its width.
            Assert.Equal(new Float2(200, 100), fit(FitMode.Auto)[1]);
            Assert.Equal(new Float2(200, 100), presenter.DesiredSize);

            presenter.FitMode = FitMode.ActualSize;
            presenter.HorizontalPlacement = HorizontalAlignment.Center;
            presenter.Measure(new Float2(201, 200));
            // Centring 100 in 201 leaves 50.5 on each side; with SnapToPixels the offset becomes
            // 51.
            Assert.Equal(50.5f, presenter.Presented[0].X);
            presenter.SnapToPixels = true;
            presenter.Measure(new Float2(201, 200));
            Assert.Equal(51, presenter.Presented[0].X);
        });
    }

    class Recorder : UIElement
    {
        public readonly List<string> Events = new List<string>();
        protected override void OnPointerDown(Context c) { Events.Add("down"); }
        protected override void OnPointerMove(Context c) { Events.Add("move"); }
        protected override void OnPointerUp(Context c) { Events.Add("up"); }
    }

    [Fact]
    public void APressInsideAnElementCapturesItsPointerUntilTheReleaseAndOneOutsideDoesNothing()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var canvas = new Canvas();
            var a = new Recorder { Width = 100, Height = 100 };
            var b = new Recorder { Width = 100, Height = 100 };
            b.SetValue(Canvas.Position, new Float2(200, 0));
            canvas.Children.Add(a);
            canvas.Children.Add(b);
            canvas.Draw(Target(400, 300));
            var c = new Context();
            Action<EventType, float, float> send = (type, x, y) =>
            {
                c.EventType = type;
                c.PointCoord = c.AbsolutePointCoord = new Float2(x, y);
                canvas.HandleEvent(c);
            };

            // The press at (50, 50) lands inside a and captures the pointer, so the move and
            // release at (250, 50), over b, still go to a and never to b.
            send(EventType.PointerDown, 50, 50);
            send(EventType.PointerMove, 250, 50);
            send(EventType.PointerUp, 250, 50);
            Assert.Equal(new[] { "down", "move", "up" }, a.Events);
            Assert.Empty(b.Events);

            a.Events.Clear();
            // The press at (350, 250) hits neither element, so nothing captures the pointer, and
            // the move that follows reaches both elements.
            send(EventType.PointerDown, 350, 250);
            send(EventType.PointerMove, 250, 50);
            Assert.Equal(new[] { "move" }, a.Events);
            Assert.Equal(new[] { "move" }, b.Events);
        });
    }

    /// Clears whatever it is drawn into to red, and counts its draws by whether they go to its cache.
    class Painted : UIElement
    {
        public readonly List<bool> Draws = new List<bool>();
        /// <summary>
        /// Records whether each draw is going into the cache.
        /// </summary>
        public override void DrawCacheable(DrawContext dc, Float2 origin, bool caching)
        {
            Draws.Add(caching);
            Application.Clear(new Float4(1, 0, 0, 1), 1);
        }
    }

    [Fact]
    public void AnElementUnchangedForTwoFramesIsDrawnFromItsCache()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var element = new Painted();
            var dc = Target(8, 8);
            var screen = (Framebuffer)Application.RenderTarget;
            for (int frame = 0; frame < 4; frame++)
            {
                // Blue beneath, which the opaque red covers however it is drawn.
                screen.Clear(new Float4(0, 0, 1, 1), 1);
                element.Draw(dc);
                dc.Clear();
                // The centre pixel must be red in all four frames, including the frame drawn from
                // the cache alone, so the cached image must match the one drawn directly.
                Assert.Equal(new byte[] { 255, 0, 0, 255 }, GraphicsTests.Pixel(4, 4));
            }
            // Twice straight to the screen, once into the cache, then the cache alone.
            Assert.Equal(new[] { false, false, true }, element.Draws);
        });
    }

    [Fact]
    public void DraggingAnElementGizmosCornerResizesTheElementAndItsMiddleMovesIt()
    {
        GLThread.Run(() =>
        {
            GLThread.Register();
            var canvas = new Canvas();
            var element = new UIElement { Width = 100, Height = 50 };
            element.SetValue(Canvas.Position, new Float2(20, 10));
            canvas.Children.Add(element);
            canvas.Draw(Target(400, 300));
            // In design mode with the element selected, its events go to the gizmo.
            var c = new Context { IsDesignMode = true, UIElementGizmo = new ElementGizmo(), Selection = new object[] { element } };
            Action<float, float, float, float> drag = (x, y, toX, toY) =>
            {
                foreach (var e in new[] { Tuple.Create(EventType.PointerDown, x, y), Tuple.Create(EventType.PointerMove, toX, toY), Tuple.Create(EventType.PointerUp, toX, toY) })
                {
                    c.EventType = e.Item1;
                    c.PointCoord = c.AbsolutePointCoord = new Float2(e.Item2, e.Item3);
                    canvas.HandleEvent(c);
                }
                // Redrawn after each drag so that the position and size read next reflect it.
                canvas.Draw(new DrawContext());
            };

            // (120, 60) is the bottom-right corner of the 100 x 50 element at (20, 10). Dragging
            // it by (30, 40) grows the element to 130 x 90 and leaves its position where it was.
            drag(120, 60, 150, 100);
            AssertPlaced(element, 20, 10, 130, 90);
            // (70, 50) lies inside the element, away from its corners, so dragging by (10, −5)
            // moves it to (30, 5) without resizing it.
            drag(70, 50, 80, 45);
            AssertPlaced(element, 30, 5, 130, 90);
        });
    }

    [Fact]
    public void TextStyleKeepsItsSizeWithinOneTo128()
    {
        var style = new TextStyle();
        var changes = 0;
        style.Changed += (sender, e) => changes++;
        // Sizes outside 1..128 are clamped and NaN becomes 1. Changed fires once for each of the
        // four assignments, including the NaN one, which leaves the size at 1 as before.
        style.Size = 200;
        Assert.Equal(128, style.Size);
        style.Size = 0.5f;
        Assert.Equal(1, style.Size);
        style.Size = float.NaN;
        Assert.Equal(1, style.Size);
        style.Size = 24;
        Assert.Equal(24, style.Size);
        Assert.Equal(4, changes);
    }
}
