/*
 * Lays out, draws and routes pointer events for one element in a tree of ParentElement nodes.
 * Measure shrinks the available size by the margins and by any assigned Width or Height. Arrange
 * then places the element inside its slot using its alignment. Layout and visual invalidation
 * travel up through every parent, and draw time re-runs layout from the stored slot or the render
 * target size. After two direct draws with no visual invalidation, an element that prefers caching
 * renders into an offscreen framebuffer and composites that instead. Event handling shifts the
 * pointer into local coordinates for the duration of the call.
 */
using Uno;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Uno.Scenes.Utilities;
using Uno.Graphics;
using Uno.Collections;
using Uno.Compiler.Internal;
using Uno.Platform;

namespace Uno.UI
{
	public class UIElement : Extendable, INode, IDraw, IDesignerDraw, IHandleEvent, ITraverse, IInitialize
	{
		Float2 _actualPosition;
		[Hide]
		public Float2 ActualPosition { [Hide] get { return _actualPosition; } }
		Float2 _actualSize;
		[Hide]
		public Float2 ActualSize { [Hide] get { return _actualSize; } }

		[Group("Layout"), DesignerName("Width"), Extension]
		public static ExtensionProperty<UIElement, float> WidthProperty;
		[Hide]
		public float Width
		{
			[Hide] get { return GetValue(WidthProperty); }
			[Hide] set { SetValue(WidthProperty, value); }
		}
		[Group("Layout"), DesignerName("Height"), Extension]
		public static ExtensionProperty<UIElement, float> HeightProperty;
		[Hide]
		public float Height
		{
			[Hide] get { return GetValue(HeightProperty); }
			[Hide] set { SetValue(HeightProperty, value); }
		}
		[Group("Layout"), DesignerName("Horizontal alignment"), Extension]
		public static ExtensionProperty<UIElement, HorizontalAlignment> HorizontalAlignmentProperty;
		[Hide]
		public HorizontalAlignment HorizontalAlignment
		{
			[Hide] get { return GetValue(HorizontalAlignmentProperty); }
			[Hide] set { SetValue(HorizontalAlignmentProperty, value); }
		}
		[Group("Layout"), DesignerName("Vertical alignment"), Extension]
		public static ExtensionProperty<UIElement, VerticalAlignment> VerticalAlignmentProperty;
		[Hide]
		public VerticalAlignment VerticalAlignment
		{
			[Hide] get { return GetValue(VerticalAlignmentProperty); }
			[Hide] set { SetValue(VerticalAlignmentProperty, value); }
		}
		static ExtensionProperty<UIElement, Float4> margin;
		[Group("Layout")]
		public Float4 Margin
		{
			[Group("Layout")]
			get
			{
				return GetValue(margin);
			}
			[Group("Layout")]
			set
			{
				// Layout and visual are invalidated only when the margin actually changes, which
				// avoids a pass up the parent chain on redundant assignments.
				if (!GetValue(margin).Equals(value))
				{
					SetValue(margin, value);
					InvalidateLayout();
					InvalidateVisual();
				}
			}
		}
		Float2 _DesiredSize;
		//the size that we prefer to be when measuring. Note that the final size is limited to the available size given by the parent, so we may not necessarily get the preferred size.
		[Hide]
		public Float2 DesiredSize { [Hide] get { return _DesiredSize; } [Hide] private set { _DesiredSize = value; } }
		[Hide]
		public virtual bool PrefersCaching
		{
			[Hide]
			get { return true; }
		}
		static ExtensionProperty<UIElement, Float2> cachedRenderTargetSize;
		ParentElement _parent;
		[Hide]
		public ParentElement Parent { [Hide] get { return _parent; } }

		bool _layoutDirty = true;
		Float2 _slotPosition;
		Float2 _slotSize;
		void PerformPlacement(Float2 position, Float2 size)
		{
			// Negative sizes, for example from margins larger than the slot, are clamped to zero.
			size = Vector.Max(size, new Float2(0f));

			if (_actualPosition != position
			||	_actualSize != size)
			{
				_actualPosition = position;
				_actualSize = size;
				_layoutDirty = true;
				InvalidateVisual();
			}
		}
		protected virtual Float2 MeasureOverride(Float2 availableSize)
		{
			return availableSize;
		}
		public void Measure(Float2 availableSize)
		{
			// For example, an available size of (100,50) with margin (10,5,10,5) gives (80,40),
			// and an assigned Width of 60 then limits X to 60.
			var size = availableSize - new Float2(Margin.X, Margin.Y) - new Float2(Margin.Z, Margin.W);
			// The limits apply only when HasValue reports an assigned value, so the default of 0
			// never collapses an element.
			if (HasValue(WidthProperty))
				size.X = Math.Min(Width,size.X);
			if (HasValue(HeightProperty))
				size.Y = Math.Min(Height,size.Y);

			DesiredSize = MeasureOverride(size);
		}
		protected virtual Float2 ArrangeOverride(Float2 availableSize)
		{
			return Vector.Min(DesiredSize, availableSize);
		}
		public void Arrange(Float2 position, Float2 size)
		{
			_slotPosition = position;
			_slotSize = size;
			var newPosition = position + new Float2(Margin.X, Margin.Y);
			// The slot is stored so that ValidateLayout can repeat this arrangement for a child
			// without its parent.
			var actualSize = ArrangeOverride(size - new Float2(Margin.X, Margin.Y) - new Float2(Margin.Z, Margin.W));

			// Without an assigned alignment, or for Left and Top, the position is simply the slot
			// origin plus the left and top margins.
			if (HasValue(HorizontalAlignmentProperty))
			switch(HorizontalAlignment)
			{
				case HorizontalAlignment.Center:
					// For example, slot X 0, width 100, margins 10 and 10 and an actual width of
					// 40 give 10 + (100-10-40-10)*0.5 = 30.
					newPosition.X = position.X + Margin.X + (size.X - Margin.X - actualSize.X - Margin.Z) * 0.5f;
					break;
				case HorizontalAlignment.Right:
					// With the same numbers, Right gives 100 - 40 - 10 = 50.
					newPosition.X = position.X + size.X - actualSize.X - Margin.Z;
					break;
			}

			if (HasValue(VerticalAlignmentProperty))
			switch(VerticalAlignment)
			{
				case VerticalAlignment.Center:
					newPosition.Y = position.Y + Margin.Y + (size.Y - Margin.Y - actualSize.Y - Margin.W) * 0.5f;
					break;
				case VerticalAlignment.Bottom:
					newPosition.Y = position.Y + size.Y - actualSize.Y - Margin.W;
					break;
			}

			PerformPlacement(newPosition, actualSize);
			// PerformPlacement marks the layout dirty on any change, so this reset must come after
			// it, or the element would re-layout on every draw.
			_layoutDirty = false;
		}
		public void InvalidateLayout()
		{
			if (Parent != null)
				Parent.InvalidateLayout();
			_layoutDirty = true;
		}
		protected void ValidateLayout(DrawContext dc)
		{
			if (Parent == null)
			{
				// A root element stores the last render target size it saw, so a resized target
				// forces a fresh layout.
				if (GetValue(cachedRenderTargetSize) != (Float2)dc.RenderTarget.Size)
				{
					InvalidateLayout();
					SetValue(cachedRenderTargetSize, (Float2)dc.RenderTarget.Size);
				}
			}

			if (_layoutDirty)
			{
				if (Parent == null)
				{
					Measure((Float2)dc.RenderTarget.Size);
					Arrange(new Float2(0f), (Float2)dc.RenderTarget.Size);
				}
				else
				{
					Measure(_slotSize);
					Arrange(_slotPosition, _slotSize);
				}
			}
		}

		bool _visualDirty = true;
		Temporal<Framebuffer> _visualCache;
		int _visualValidFrames = 0;
		bool IsVisualDirty(DrawContext dc)
		{
			// The result is latched into _visualDirty. A missing or expired cache, or a selected
			// element, forces a re-render, so selected elements never draw from a stale cache.
			return _visualDirty = _visualDirty
			|| _visualCache == null || !_visualCache.HasObject
			|| dc.IsSelected(this);
		}
		public void InvalidateVisual()
		{
			if (Parent != null)
				Parent.InvalidateVisual();
			_visualDirty = true;
			// Resetting the counter makes Draw render directly for the next two frames before
			// caching is used again.
			_visualValidFrames = 0;
		}
		void ValidateVisualCache(DrawContext dc)
		{
			if (IsVisualDirty(dc))
			{
				// The framebuffer is sized to ActualSize truncated to whole pixels.
				_visualCache = dc.GetTemporalFramebuffer((int)ActualSize.X,(int)ActualSize.Y,Format.RGBA8888,false,10);
				_visualCache.Object.Clear(new Float4(0f, 0f, 0f, 0f),1f);
				dc.PushRenderTarget(_visualCache.Object);
				// The element renders at origin zero with caching set to true, so the element and
				// any nested Draw calls draw directly rather than compositing their own caches.
				DrawCacheable(dc,new Float2(0f),true);
				dc.PopRenderTarget();
			}
			else
			{
				// A reused cache has its lifetime extended by one on each frame it is used.
				_visualCache.ExtendLife(1);
			}
			_visualDirty = false;
		}
		void CompositeVisualCache(DrawContext dc,Float2 position)
		{
			var draw = _compositeDrawCall;

			draw.Use();
			draw.BlendEnabled = true;
			draw.BlendDstRgb = Blend.OneMinusSrcAlpha;
			draw.DepthTestEnabled = false;
			draw.CullFace = PolygonFace.None;
			// The uniforms pass the element size, its on-screen position and the viewport size one
			// axis at a time, and the sampler reads the cached color buffer with nearest
			// filtering.
			draw.Uniform(draw.Program.AttributeAndUniformLocations[1], ActualSize.X);
			draw.Uniform(draw.Program.AttributeAndUniformLocations[2], position.X);
			draw.Uniform(draw.Program.AttributeAndUniformLocations[3], (float)dc.Viewport.Size.X);
			draw.Uniform(draw.Program.AttributeAndUniformLocations[4], ActualSize.Y);
			draw.Uniform(draw.Program.AttributeAndUniformLocations[5], position.Y);
			draw.Uniform(draw.Program.AttributeAndUniformLocations[6], (float)dc.Viewport.Size.Y);
			draw.Sampler(draw.Program.AttributeAndUniformLocations[7], _visualCache.Object.ColorBuffer0, SamplerState.NearestClamp);
			draw.Attrib(draw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _compositeCoordBuffer, 8, 0);
			draw.DrawArrays(_compositeVertices.Length);

		}
		public virtual void DrawCacheable(DrawContext dc, Float2 origin, bool caching)
		{
		}
		public void Draw(DrawContext dc,Float2 origin,bool caching)
		{
			ValidateLayout(dc);

			// The counter is reset to 0 by InvalidateVisual and incremented on each draw, so the
			// first two draws after an invalidation go direct and the third composites from the
			// cache.
			if (caching == false && _visualValidFrames > 1 && PrefersCaching == true)
			{
				ValidateVisualCache(dc);
				CompositeVisualCache(dc,origin + ActualPosition);
			}
			else
			{
				DrawCacheable(dc,origin + ActualPosition,caching);
			}
			_visualValidFrames++;
		}
		public virtual void DesignerDraw(DrawContext dc, Float2 origin)
		{
			DrawGizmo(dc,origin);
		}
		public virtual void DesignerDraw(DrawContext dc)
		{
			DesignerDraw(dc,new Float2(0f));
		}
		public virtual void Draw(DrawContext dc)
		{
			dc.Flush();
			Draw(dc,new Float2(0f),false);
		}
		protected override void OnExtensionPropertyChanged (object property)
		{
			// The parent is notified before the element handles any change to its own layout
			// properties.
			if (Parent != null)
				Parent.OnExtensionPropertyChanged(this,property);
			if (property == WidthProperty
			||	property == HeightProperty
			||	property == HorizontalAlignmentProperty
			||	property == VerticalAlignmentProperty)
			{
				InvalidateLayout();
				InvalidateVisual();
			}
		}
		public virtual void OnAdded(object parent)
		{
			// A parent that is not a ParentElement leaves _parent null, so no layout invalidation
			// takes place.
			_parent = parent as ParentElement;
			if (_parent == null)
				return;
			_parent.InvalidateLayout();
		}
		public virtual void OnRemoved(object parent)
		{
			_parent = null;
		}
		public virtual void Update(HashSet<INode> visitedSet) {}
		public virtual void FixedUpdate(HashSet<INode> visitedSet) {}
		public virtual bool HandleEvent(Context c)
		{
			var p = c.PointCoord;
			// The pointer is moved into local coordinates and restored on every return path, so
			// the parent and siblings still see the original coordinate.
			c.PointCoord = p - ActualPosition;
			if (!c.EnterHandleEvent(this))
			{
				c.PointCoord = p;
				return c.LeaveHandleEvent(true);
			}
			if (OnHandleEvent(c))
			{
				c.PointCoord = p;
				return c.LeaveHandleEvent(true);
			}
			c.PointCoord = p;
			return c.LeaveHandleEvent(false);
		}
		protected virtual bool OnHandleEvent(Context c)
		{
			if (c.EventType == EventType.HitTest)
			{
				if	( ContainsPoint(c.PointCoord) )
				{
					// A hit is recorded but false is returned, so hit testing keeps going.
					c.Hit(this);
					return false;
				}
			}
			// In design mode no pointer callbacks run; only a selected element forwards the event
			// to a gizmo that handles events.
			if (c.IsDesignMode)
			{
				if (c.UIElementGizmo as IHandleEvent != null)
				{
					if (c.IsSelected(this))
					{
						c.ActiveUIElement = this;
						return (c.UIElementGizmo as IHandleEvent).HandleEvent(c);
					}
				}
				return false;
			}

			if (c.EventType == EventType.PointerDown)
			{
				if	( ContainsPoint(c.PointCoord) )
				{
					// Events are captured only for a press inside the bounds. Release happens on
					// any pointer up, wherever it falls.
					c.CaptureEvents();
					OnPointerDown(c);
				}
			}
			else if (c.EventType == EventType.PointerMove)
				OnPointerMove(c);
			else if (c.EventType == EventType.PointerUp)
			{
				OnPointerUp(c);
				c.ReleaseEvents();
			}
			return false;
		}
		protected virtual void OnPointerDown(Context c)
		{
		}
		protected virtual void OnPointerMove(Context c)
		{
		}
		protected virtual void OnPointerUp(Context c)
		{
		}
		public bool ContainsPoint(Float2 p)
		{
			// Edges are inclusive, so both (0,0) and ActualSize count as inside.
			return	!(p.X < 0
			||	p.Y < 0
			||	p.X > ActualSize.X
			||	p.Y > ActualSize.Y);
		}
		protected virtual void DrawGizmo(DrawContext dc, Float2 origin)
		{
			if (dc.UIElementGizmo as IUIElementGizmo != null)
			{
				if (dc.IsSelected(this) == false)
					return;
				dc.ActiveUIElement = this;
				(dc.UIElementGizmo as IUIElementGizmo).DesignerDraw(dc,origin);
			}
		}
		public virtual void Initialize()
		{}
		public virtual bool Traverse(Predicate<object,Context> visit,Context c)
		{
			// Only this element is visited, and true comes back only when the visitor returns
			// true.
			if (visit != null && visit(this,c))
				{ return true; }
			return false;
		}
		VertexBuffer _compositeCoordBuffer;
		Float2[] _compositeVertices;
		OpenGL.DrawCall _compositeDrawCall;
		void init_DrawCalls () {
			// These six vertices form two triangles covering the unit square. The attribute stride
			// of 8 bytes matches one Float2 of two 4-byte floats.
			var vertices = new[] { new Float2(0.0f,0.0f),
				new Float2(0.0f,1.0f),
				new Float2(1.0f,1.0f),
				new Float2(0.0f,0.0f),
				new Float2(1.0f,1.0f),
				new Float2(1.0f,0.0f)};
			_compositeCoordBuffer = new VertexBuffer( BufferConverters.ToBuffer(vertices), Usage.Static);
			_compositeVertices = vertices;
			_compositeDrawCall = new OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(193));
		}
		public UIElement()
		{
			// Each instance builds its own vertex buffer and draw call for compositing.
			init_DrawCalls();
		}
		static UIElement()
		{
			// With these defaults, alignment is Left and Top and margins are zero.
			WidthProperty = new ExtensionProperty<UIElement, float>(0f);
			HeightProperty = new ExtensionProperty<UIElement, float>(0f);
			HorizontalAlignmentProperty = new ExtensionProperty<UIElement,HorizontalAlignment>(HorizontalAlignment.Left);
			VerticalAlignmentProperty = new ExtensionProperty<UIElement,VerticalAlignment>(VerticalAlignment.Top);
			margin = new ExtensionProperty<UIElement, Float4>(new Float4(0f));
			cachedRenderTargetSize = new ExtensionProperty<UIElement, Float2>(new Float2(0f));
		}
	}
}
