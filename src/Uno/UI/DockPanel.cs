/*
 * Lays out children one after another against the panel's edges, each using the Dock value
 * attached to it, which is Left unless set. Measure subtracts each docked child's desired width or
 * height from the space offered to later children. Arrange then carves each child's slot off the
 * remaining free rectangle. With LastChildFill, the last child skips docking and receives whatever
 * is left.
 */
using System;

using Uno.Scenes;
using Uno.Scenes.Designer;

namespace Uno.UI {
	public class DockPanel : Panel {
	    /// <summary>
	    /// An attached value read per child. Children that never set it dock Left.
	    /// </summary>
	    public static ExtensionProperty<UIElement, Dock> Dock = new ExtensionProperty<UIElement, Dock>(Uno.UI.Dock.Left);

	    bool lastChildFill = true;
	    [Group("Docking")]
	    [DesignerName("Last child fill")]
	    public bool LastChildFill {
	        get { return lastChildFill; }
	        set {
	            if (lastChildFill == value) return;
	            lastChildFill = value;
	            InvalidateLayout();
	            InvalidateVisual();
	        }
	    }

	    /// <summary>
	    /// The returned desired size is always the full size offered, whatever the children want.
	    /// </summary>
	    protected override Float2 MeasureOverride(Float2 availableSize) {
	        var endSize = availableSize;

	        if (HasChildren) {
	            for (int i = 0; i < Children.Count; i++) {
	                var child = Children[i];
	                // The only index that passes this test is the last one. It is measured against
	                // what earlier children left, and its own size is not subtracted.
	                if (LastChildFill && i >= Children.Count - 1) {
	                    child.Measure(availableSize);
	                    continue;
	                }
	                var dock = child.GetValue(Dock);
	                // Measuring before subtracting means each child sees the space left by the
	                // children docked before it.
	                child.Measure(availableSize);
	                switch (dock) {
	                    case Uno.UI.Dock.Left:
	                    case Uno.UI.Dock.Right:
	                        availableSize.X -= child.DesiredSize.X;
	                        break;
	                    case Uno.UI.Dock.Top:
	                    case Uno.UI.Dock.Bottom:
	                        availableSize.Y -= child.DesiredSize.Y;
	                        break;
	                }
	            }
	        }

	        return endSize;
	    }

	    /// <summary>
	    /// Children are placed in order. freeAreaPosition is the top-left corner of the free area
	    /// and remainingSpace is its size. Desired sizes are clamped to the free space, so the free
	    /// area never goes negative.
	    /// </summary>
	    protected override Float2 ArrangeOverride(Float2 finalSize) {
	        if (HasChildren) {
	            var freeAreaPosition = new Float2(0f, 0f);
	            var remainingSpace = finalSize;

	            for (int i = 0; i < Children.Count; i++) {
	                var child = Children[i];
	                // The fill child takes the whole free rectangle, whatever its Dock value.
	                if (LastChildFill && i >= Children.Count - 1) {
	                    child.Arrange(freeAreaPosition, remainingSpace);
	                    continue;
	                }

	                var dock = child.GetValue(Dock);
	                var desiredSize = child.DesiredSize;
	                var boundedDesiredWidth = Math.Min(desiredSize.X, remainingSpace.X);
	                var boundedDesiredHeight = Math.Min(desiredSize.Y, remainingSpace.Y);

	                switch (dock) {
	                    case Uno.UI.Dock.Left:
	                        child.Arrange(freeAreaPosition, new Float2(boundedDesiredWidth, remainingSpace.Y));
	                        freeAreaPosition.X += boundedDesiredWidth;
	                        remainingSpace.X -= boundedDesiredWidth;
	                        break;
	                    // A Right child sits at the free area's right edge. Only the width
	                    // shrinks, because the left edge of the free area stays put. For example,
	                    // free area (80,0) with width 220 and desired width 50 places the child at
	                    // x 250 and leaves width 170.
	                    case Uno.UI.Dock.Right:
	                        child.Arrange(new Float2(freeAreaPosition.X + remainingSpace.X - boundedDesiredWidth, freeAreaPosition.Y),
	                            new Float2(boundedDesiredWidth, remainingSpace.Y));
	                        remainingSpace.X -= boundedDesiredWidth;
	                        break;
	                    case Uno.UI.Dock.Top:
	                        child.Arrange(freeAreaPosition, new Float2(remainingSpace.X, boundedDesiredHeight));
	                        freeAreaPosition.Y += boundedDesiredHeight;
	                        remainingSpace.Y -= boundedDesiredHeight;
	                        break;
	                    // Same as Right but vertical. The child sits at the bottom of the free
	                    // area and only the height shrinks.
	                    case Uno.UI.Dock.Bottom:
	                        child.Arrange(new Float2(freeAreaPosition.X, freeAreaPosition.Y + remainingSpace.Y - boundedDesiredHeight), new Float2(remainingSpace.X, boundedDesiredHeight));
	                        remainingSpace.Y -= boundedDesiredHeight;
	                        break;
	                }
	            }
	        }

	        // Returns the smaller of finalSize and DesiredSize through Vector.Min, not the extent
	        // the children actually used.
	        return Vector.Min(finalSize, DesiredSize);
	    }
	}
}
