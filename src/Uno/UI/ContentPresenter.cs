/*
 * Works out where and at what size a derived element's content is drawn inside its layout area,
 * from the content's own size, a fit mode and horizontal and vertical placement.
 * UpdatePresentCoords does all the math and stores the result in four protected properties that
 * subclasses read. MeasureOverride calls it with a zero origin and reports the presented size plus
 * margins. When scaled content overflows the area, it is cut to the area and the visible part is
 * described as a UV window into the content instead.
 */
using System;

using Uno.Scenes;
using Uno.Scenes.Designer;

namespace Uno.UI {
	public abstract class ContentPresenter : UIElement {
	    FitMode _fitMode = FitMode.ActualSize;
	    [Group("Presentation")]
	    [DesignerName("Fit mode")]
	    public FitMode FitMode {
	        get { return _fitMode; }
	        set {
	            // A change here alters the presented size and position, so both layout and drawing
	            // are invalidated.
	            if (!Equals(_fitMode, value)) {
	                _fitMode = value;
	                InvalidateLayout();
	                InvalidateVisual();
	            }
	        }
	    }

	    HorizontalAlignment _horizontalPlacement;
	    [Group("Presentation")]
	    [DesignerName("Horizontal placement")]
	    public HorizontalAlignment HorizontalPlacement {
	        get { return _horizontalPlacement; }
	        set {
	            if (!Equals(_horizontalPlacement, value)) {
	                _horizontalPlacement = value;
	                InvalidateLayout();
	                InvalidateVisual();
	            }
	        }
	    }

	    VerticalAlignment _verticalPlacement;
	    [Group("Presentation")]
	    [DesignerName("Vertical placement")]
	    public VerticalAlignment VerticalPlacement {
	        get { return _verticalPlacement; }
	        set {
	            if (!Equals(_verticalPlacement, value)) {
	                _verticalPlacement = value;
	                InvalidateLayout();
	                InvalidateVisual();
	            }
	        }
	    }

	    bool _snapToPixels;
	    [Group("Presentation")]
	    [DesignerName("Snap to pixels")]
	    public bool SnapToPixels {
	        get { return _snapToPixels; }
	        set { 
	            if (_snapToPixels == value) return;
	            _snapToPixels = value;
	            InvalidateLayout();
	            InvalidateLayout();
	        }
	    }

	    /// <summary>
	    /// Content size before any scaling, supplied by the subclass. Every fit mode except Stretch
	    /// derives its result from it.
	    /// </summary>
	    public abstract Float2 ContentSize { get; }

	    /// <summary>
	    /// These four are written only by UpdatePresentCoords. UV values cover the whole content
	    /// when position is 0 and size is 1, and shrink when the content is cropped.
	    /// </summary>
	    protected Float2 PresentPosition { get; private set; }
	    protected Float2 PresentSize { get; private set; }
	    protected Float2 PresentUVPosition { get; private set; }
	    protected Float2 PresentUVSize { get; private set; }

	    /// <summary>
	    /// Strict comparisons mean a point exactly on the presented rectangle's edge counts as
	    /// outside.
	    /// </summary>
	    public bool ContentContainsPoint(Float2 p) {
	        return p.X > PresentPosition.X && p.Y > PresentPosition.Y && p.X < PresentPosition.X + PresentSize.X &&
	                p.Y < PresentPosition.Y + PresentSize.Y;
	    }

	    protected override Float2 MeasureOverride(Float2 availableSize) {
	        UpdatePresentCoords(new Float2(0f), availableSize);
	        // Margin X and Z are added to the width and Y and W to the height, so the desired size
	        // is the presented content plus margins on both sides.
	        return PresentSize + new Float2(Margin.X, Margin.Y) + new Float2(Margin.Z, Margin.W);
	    }

	    protected void UpdatePresentCoords(Float2 origin, Float2 size) {
	        var fit = FitMode;
	        // An explicit Width or Height caps the area used for fitting, but never enlarges it.
	        if (HasValue<UIElement, float>(WidthProperty))
	            size.X = Math.Min(size.X, Width);
	        if (HasValue<UIElement, float>(HeightProperty))
	            size.Y = Math.Min(size.Y, Height);
	        // Auto picks Vertical or Horizontal by comparing the content's Ratio with the area's
	        // Ratio.
	        if (Equals(fit, FitMode.Auto)) {
	            if (ContentSize.Ratio < size.Ratio)
	                fit = FitMode.Vertical;
	            else
	                fit = FitMode.Horizontal;
	        }
	        // Any fit other than Horizontal or Vertical keeps scale 1, so ActualSize presents
	        // content at its natural size. For example, Horizontal with 200x100 content in a
	        // 100x100 area gives scale 0.5 and a 100x50 result.
	        var scale = 1f;
	        if (Equals(fit, FitMode.Horizontal))
	            scale = size.X / ContentSize.X;
	        else if (Equals(fit, FitMode.Vertical))
	            scale = size.Y / ContentSize.Y;
	        Float2 presentedSize = ContentSize * scale;
	        if (Equals(fit, FitMode.Stretch))
	            presentedSize = size;
	        var position = origin;
	        Float2 uvPosition = new Float2(0f);
	        Float2 uvSize = new Float2(1f);
	        // Left and Top need no adjustment, because position already starts at origin.
	        // Continuing the example, Center vertical placement adds 50 - 25 = 25 to Y.
	        if (Equals(HorizontalPlacement, HorizontalAlignment.Center))
	            position.X += (size.X / 2f) - (presentedSize.X / 2f);
	        if (Equals(VerticalPlacement, VerticalAlignment.Center))
	            position.Y += (size.Y / 2f) - (presentedSize.Y / 2f);
	        if (Equals(HorizontalPlacement, HorizontalAlignment.Right))
	            position.X += size.X - presentedSize.X;
	        if (Equals(VerticalPlacement, VerticalAlignment.Bottom))
	            position.Y += size.Y - presentedSize.Y;
	        // Overflow on an axis pins that axis to origin, clamps it to the area and crops
	        // through UV instead. For example, 200x100 content at scale 1 in a 100x100 area gives
	        // ratio 2 and uvSize.X 0.5; with Center placement uvPosition.X becomes 0.25, showing
	        // the middle half.
	        if (presentedSize.X > size.X) {
	            var ratio = presentedSize.X / size.X;
	            position.X = origin.X;
	            presentedSize.X = size.X;
	            uvSize.X = 1 / ratio;
	            if (Equals(HorizontalPlacement, HorizontalAlignment.Center))
	                uvPosition.X = (1 - uvSize.X) * 0.5f;
	            if (Equals(HorizontalPlacement, HorizontalAlignment.Right))
	                uvPosition.X = 1 - uvSize.X;
	        }
	        if (presentedSize.Y > size.Y) {
	            var ratio = presentedSize.Y / size.Y;
	            position.Y = origin.Y;
	            presentedSize.Y = size.Y;
	            uvSize.Y = 1 / ratio;
	            if (Equals(VerticalPlacement, VerticalAlignment.Center))
	                uvPosition.Y = (1 - uvSize.Y) * 0.5f;
	            if (Equals(VerticalPlacement, VerticalAlignment.Bottom))
	                uvPosition.Y = 1 - uvSize.Y;
	        }
	        if (SnapToPixels) {
	            // Adding 0.5 before Floor rounds each component to the nearest whole pixel.
	            position = Vector.Floor(position + 0.5f);
	            presentedSize = Vector.Floor(presentedSize + 0.5f);
	        }
	        PresentPosition = position;
	        PresentSize = presentedSize;
	        PresentUVPosition = uvPosition;
	        PresentUVSize = uvSize;
	    }
	}
}
