/*
 * Draws eight small square outlines at the corners and edge midpoints of the active UI element,
 * and turns pointer input near them into moves and resizes of that element. Handle points come
 * from the element's ActualSize in a local frame whose top-left is zero. DesignerDraw adds
 * ActualPosition and the given origin to those points, while hit testing compares them directly
 * with the context's PointCoord. HandleEvent routes each event through a three-state mode, and
 * pointer moves apply their delta to Canvas.Position and, when scaling, to Width and Height until
 * a pointer up. The active element must be a UIElement throughout, and the constructor must run
 * before DesignerDraw.
 */
using Uno.Scenes;
using Uno.Scenes.Designer;
using Uno.Graphics;
using Uno.Platform;

namespace Uno.UI.Gizmos
{
	[Hide]
    public class ElementGizmo : Node, IUIElementGizmo
    {
        /// <summary>
        /// Default covers hovering and pressing. Moving is entered by a press inside the element
        /// away from every handle. Scaling is entered by a press within 8 units of a handle.
        /// </summary>
        enum Mode
        {
            Default,
            Scaling,
            Moving
        }
        /// <summary>
        /// Repeats one block per handle: reset the draw state, set uniform 1 to a 6-pixel extent
        /// and uniform 2 to the handle's offset, both in clip units, bind that handle's buffer,
        /// then draw. For an 800x600 target, uniform 1 is 6*(2/800, 2/600) = (0.015, 0.02). For an
        /// element at ActualPosition (100,50) with origin (0,0), the top-left point (0,0) becomes
        /// (97,47), then (97*0.0025, 47/300) - 1 = (-0.7575, -0.843).
        /// </summary>
        public virtual void DesignerDraw(DrawContext c, Float2 origin)
        {
            // State is set again after each Use(), so every handle draws with the same settings
            // whatever the previous block left.
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            // Source One and destination Zero make each drawn line replace the colour already in
            // the target instead of mixing with it.
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            // With depth testing and face culling off, the outlines draw regardless of depth
            // values already in the target and of winding.
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            // A line strip over the five square vertices traces a closed outline rather than a
            // filled quad.
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            // The 3 subtracted here is half of the 6 in uniform 1, offsetting the square's corner
            // back from the handle point on both axes. Multiplying by 2/size and subtracting 1
            // maps pixels 0..size onto -1..1.
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((TopLeft(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            // Stride 8 is two 4-byte floats per vertex, matching VertexAttributeType.Float2 and
            // the Float2 array the buffer was built from.
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _topLeftHandleVertices, 8, 0);
            // The count of 5 must match the length of the square array in init_DrawCalls.
            _handleDraw.DrawArrays(5);
            // This block and the six after it differ from the first only in the handle point and
            // the vertex buffer, so a change to one block must be copied to all eight.
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((Top(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _topHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((TopRight(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _topRightHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((MiddleLeft(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _middleLeftHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((MiddleRight(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _middleRightHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((BottomLeft(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _bottomLeftHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((Bottom(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _bottomHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
            _handleDraw.Use();
            _handleDraw.BlendEnabled = true;
            _handleDraw.BlendSrcRgb = Blend.One;
            _handleDraw.BlendDstRgb = Blend.Zero;
            _handleDraw.BlendDstAlpha = Blend.Zero;
            _handleDraw.DepthTestEnabled = false;
            _handleDraw.CullFace = PolygonFace.None;
            _handleDraw.PrimitiveType = PrimitiveType.LineStrip;
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[1], new Float2(6f) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)));
            _handleDraw.Uniform(_handleDraw.Program.AttributeAndUniformLocations[2], (((BottomRight(c) - 3f + Elm(c).ActualPosition) + origin) * (new Float2(2) / new Float2(c.RenderTarget.Size.X, c.RenderTarget.Size.Y)) - 1f));
            _handleDraw.Attrib(_handleDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _bottomRightHandleVertices, 8, 0);
            _handleDraw.DrawArrays(5);
        }
        /// <summary>
        /// `as` gives null when ActiveUIElement is not a UIElement, and every caller then reads a
        /// member of the result. Callers therefore need a UIElement to be active.
        /// </summary>
        static UIElement Elm(Context c)
        {
            return c.ActiveUIElement as UIElement;
        }
        /// <summary>
        /// Left and top are zero because handle points live in the element's own frame.
        /// DesignerDraw supplies the on-screen shift separately.
        /// </summary>
        static float LeftX(Context c)
        {
            return 0f;
        }
        static float RightX(Context c)
        {
            // Uses ActualSize, the laid-out size, not an explicitly set Width.
            return LeftX(c) + Elm(c).ActualSize.X;
        }
        static float CenterX(Context c)
        {
            // For an element 200 wide, LeftX 0 and RightX 200 give a center of 100.
            return (LeftX(c) + RightX(c)) / 2f;
        }
        static float TopY(Context c)
        {
            return 0f;
        }
        static float BottomY(Context c)
        {
            return TopY(c) + Elm(c).ActualSize.Y;
        }
        static float CenterY(Context c)
        {
            return (TopY(c) + BottomY(c)) / 2f;
        }
        static Float2 TopLeft(Context c)
        {
            return new Float2(LeftX(c), TopY(c));
        }
        static Float2 Top(Context c)
        {
            return new Float2(CenterX(c), TopY(c));
        }
        static Float2 TopRight(Context c)
        {
            return new Float2(RightX(c), TopY(c));
        }
        static Float2 MiddleLeft(Context c)
        {
            return new Float2(LeftX(c), CenterY(c));
        }
        static Float2 MiddleRight(Context c)
        {
            return new Float2(RightX(c), CenterY(c));
        }
        static Float2 BottomLeft(Context c)
        {
            return new Float2(LeftX(c), BottomY(c));
        }
        static Float2 Bottom(Context c)
        {
            return new Float2(CenterX(c), BottomY(c));
        }
        static Float2 BottomRight(Context c)
        {
            return new Float2(RightX(c), BottomY(c));
        }
        /// <summary>
        /// Plain Euclidean distance, so the hit area around a handle is a circle, not a square.
        /// </summary>
        static float Dist(Float2 a, Float2 b)
        {
            return Vector.Length(a - b);
        }
        /// <summary>
        /// Keeps the closest candidate seen so far in result and bestDist. The comparison is
        /// strict, so on equal distances the candidate tried first wins.
        /// </summary>
        static void Try(Context c, Float2 p, PointerCursor cursor, ref PointerCursor result, ref float bestDist)
        {
            var dist = Dist(c.PointCoord, p);
            if (dist < bestDist)
            {
                bestDist = dist;
                result = cursor;
            }
        }
        /// <summary>
        /// Each handle maps to its own cursor value, and HandleScaling later uses that value to
        /// tell which edges to move. For an element 200x100 with the pointer at (195,3), TopRight
        /// at (200,0) is sqrt(25+9) ≈ 5.83 away, so SizeNESW is returned.
        /// </summary>
        static PointerCursor FindHandle(Context c)
        {
            var r = PointerCursor.Arrow;
            // Starts far above any real distance, so the first Try always records a candidate.
            var bestDist = 100000000f;
            Try(c, TopLeft(c), PointerCursor.SizeNWSE, ref r, ref bestDist);
            Try(c, Top(c), PointerCursor.SizeNS, ref r, ref bestDist);
            Try(c, TopRight(c), PointerCursor.SizeNESW, ref r, ref bestDist);
            Try(c, MiddleLeft(c), PointerCursor.SizeWE, ref r, ref bestDist);
            Try(c, MiddleRight(c), PointerCursor.SizeEW, ref r, ref bestDist);
            Try(c, BottomLeft(c), PointerCursor.SizeSWNE, ref r, ref bestDist);
            Try(c, Bottom(c), PointerCursor.SizeSN, ref r, ref bestDist);
            Try(c, BottomRight(c), PointerCursor.SizeSENW, ref r, ref bestDist);
            // Only a nearest handle closer than 8 units counts. Otherwise the pointer is treated
            // as not on a handle and Arrow is returned, which HandleDefault reads as "no handle".
            if (bestDist < 8)
                return r;
            else
                return PointerCursor.Arrow;
        }
        public override bool HandleEvent(Context c)
        {
            // When the context refuses entry, the event is still closed through LeaveHandleEvent
            // and reported as handled. Every path out of this method goes through
            // LeaveHandleEvent.
            if (!c.EnterHandleEvent(this))
                return c.LeaveHandleEvent(true);
            var et = c.EventType;
            // Designer events carry their real type separately, so they are unwrapped and the mode
            // handlers can test one event type.
            if (et == EventType.DesignerEvent)
                et = c.DesignerEventType;
            switch (_mode)
            {
                case Mode.Default:
                    return c.LeaveHandleEvent(HandleDefault(et, c));
                case Mode.Moving:
                    return c.LeaveHandleEvent(HandleMoving(et, c));
                case Mode.Scaling:
                    return c.LeaveHandleEvent(HandleScaling(et, c));
            }
            // Reached only if _mode holds a value outside the three named states.
            return c.LeaveHandleEvent(false);
        }
        /// <summary>
        /// Hover only updates the window cursor. A press records the baseline pointer position and
        /// the grabbed handle, then picks the next mode.
        /// </summary>
        bool HandleDefault(EventType et, Context c)
        {
            if (et == EventType.PointerMove)
                Application.Window.Cursor = FindHandle(c);
            else if (et == EventType.PointerDown)
            {
                // Absolute coordinates are stored because the move and scale handlers take deltas
                // between successive absolute positions.
                _lastPointerCoord = c.AbsolutePointCoord;
                _grabbedHandle = FindHandle(c);
                switch (_grabbedHandle)
                {
                    case PointerCursor.Arrow:
                        // A press on no handle starts a move only if it lands inside the element.
                        // Otherwise the mode stays Default and false is returned.
                        if ((c.ActiveUIElement as UIElement).ContainsPoint(c.PointCoord))
                        {
                            _mode = Mode.Moving;
                            // Entering Moving reports the press as unhandled, whereas entering
                            // Scaling reports it as handled.
                            return false;
                        }
                        break;
                    default:
                        _mode = Mode.Scaling;
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A pointer up ends the move. Each pointer move shifts Canvas.Position by the pointer's
        /// travel since the previous event. Any other event leaves the mode unchanged.
        /// </summary>
        bool HandleMoving(EventType et, Context c)
        {
            var el = c.ActiveUIElement as UIElement;
            if (et == EventType.PointerUp)
            {
                _mode = Mode.Default;
                return true;
            }
            else if (et == EventType.PointerMove)
            {
                // Updating the baseline each time makes d the step since the last event rather
                // than since the press. From (10,10) to (13,8), d is (3,-2) and the position moves
                // by the same amount.
                var d = c.AbsolutePointCoord - _lastPointerCoord;
                _lastPointerCoord = c.AbsolutePointCoord;
                var p = el.GetValue(Canvas.Position);
                p = p + d;
                el.SetValue(Canvas.Position, p);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same up and move handling as HandleMoving. Unlike moving, any other event drops back to
        /// Default and returns false.
        /// </summary>
        bool HandleScaling(EventType et, Context c)
        {
            if (et == EventType.PointerUp)
            {
                _mode = Mode.Default;
                return true;
            }
            else if (et == EventType.PointerMove)
            {
                var d = c.AbsolutePointCoord - _lastPointerCoord;
                _lastPointerCoord = c.AbsolutePointCoord;
                var el = c.ActiveUIElement as UIElement;
                var p = el.GetValue(Canvas.Position);
                // Starts from the laid-out size but prefers an explicitly set Width or Height, so
                // the drag adjusts the value the element actually stores.
                var s = el.ActualSize;
                if (el.HasValue(UIElement.WidthProperty))
                    s.X = el.Width;
                if (el.HasValue(UIElement.HeightProperty))
                    s.Y = el.Height;
                bool widthChanged = false;
                bool heightChanged = false;
                // For handles on the top or left, the position moves by d and the size shrinks by
                // the same amount, so the opposite edge stays put. For handles on the bottom or
                // right, only the size grows by d.
                switch (_grabbedHandle)
                {
                    case PointerCursor.SizeNS:
                        p.Y += d.Y;
                        s.Y -= d.Y;
                        heightChanged = true;
                        break;
                    // Top-left example: d = (5,-4) moves the position by (5,-4), adds 4 to height
                    // and takes 5 from width. The right and bottom edges stay where they were.
                    case PointerCursor.SizeNWSE:
                        p.X += d.X;
                        p.Y += d.Y;
                        s.Y -= d.Y;
                        s.X -= d.X;
                        heightChanged = true;
                        widthChanged = true;
                        break;
                    // Top-right: the top edge follows d.Y as above, while the right edge just
                    // widens by d.X and the position's X is untouched.
                    case PointerCursor.SizeNESW:
                        s.X += d.X;
                        p.Y += d.Y;
                        s.Y -= d.Y;
                        heightChanged = true;
                        widthChanged = true;
                        break;
                    case PointerCursor.SizeWE:
                        p.X += d.X;
                        s.X -= d.X;
                        widthChanged = true;
                        break;
                    case PointerCursor.SizeEW:
                        s.X += d.X;
                        widthChanged = true;
                        break;
                    case PointerCursor.SizeSN:
                        s.Y += d.Y;
                        heightChanged = true;
                        break;
                    case PointerCursor.SizeSWNE:
                        p.X += d.X;
                        s.Y += d.Y;
                        s.X -= d.X;
                        heightChanged = true;
                        widthChanged = true;
                        break;
                    case PointerCursor.SizeSENW:
                        s.X += d.X;
                        s.Y += d.Y;
                        heightChanged = true;
                        widthChanged = true;
                        break;
                    // A grabbed value outside the eight sizing cursors changes nothing. The mode
                    // stays Scaling, since the return comes before the mode reset below.
                    default:
                        return false;
                }
                // Only axes the handle affects are written, so an edge handle does not turn the
                // other dimension's laid-out size into an explicit value.
                if (widthChanged)
                    el.Width = s.X;
                if (heightChanged)
                    el.Height = s.Y;
                // Position is written on every scaling move, even for handles that leave it
                // unchanged.
                el.SetValue(Canvas.Position, p);
                return true;
            }
            _mode = Mode.Default;
            return false;
        }
        /// <summary>
        /// Starts at Default, the enum's first value, since the field has no initializer.
        /// </summary>
        Mode _mode;
        /// <summary>
        /// The cursor of the handle grabbed at the last press. HandleScaling switches on it, and
        /// Arrow means no handle.
        /// </summary>
        PointerCursor _grabbedHandle = PointerCursor.Arrow;
        /// <summary>
        /// Absolute pointer position at the previous press or move, used as the baseline for the
        /// next delta.
        /// </summary>
        Float2 _lastPointerCoord;
        /// <summary>
        /// The eight buffers hold identical unit-square data. Each handle still gets its own
        /// buffer, passed to Attrib in its own draw block.
        /// </summary>
        Uno.Graphics.VertexBuffer _topLeftHandleVertices;
        Uno.Graphics.VertexBuffer _topHandleVertices;
        Uno.Graphics.VertexBuffer _topRightHandleVertices;
        Uno.Graphics.VertexBuffer _middleLeftHandleVertices;
        Uno.Graphics.VertexBuffer _middleRightHandleVertices;
        Uno.Graphics.VertexBuffer _bottomLeftHandleVertices;
        Uno.Graphics.VertexBuffer _bottomHandleVertices;
        Uno.Graphics.VertexBuffer _bottomRightHandleVertices;
        /// <summary>
        /// One draw call reused for all eight handles, with state reset before each draw.
        /// </summary>
        OpenGL.DrawCall _handleDraw;
        /// <summary>
        /// Builds the GPU-side resources DesignerDraw relies on. Until it runs, the buffer and draw
        /// call fields are null.
        /// </summary>
        void init_DrawCalls()
        {
            // Five points, the last repeating the first, so a line strip closes the square. The
            // count matches DrawArrays(5).
            var square = new Float2[]
            {
                new Float2(0f, 0f), 
                new Float2(1f, 0f), 
                new Float2(1f, 1f), 
                new Float2(0f, 1f), 
                new Float2(0f, 0f)
            };
            // Static usage suits data that is uploaded once here and never rewritten.
            _topLeftHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _topHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _topRightHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _middleLeftHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _middleRightHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _bottomLeftHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _bottomHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            _bottomRightHandleVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(square), Uno.Graphics.Usage.Static);
            // The shader program is fetched from the application bundle registry by index and cast
            // to an OpenGL program.
            _handleDraw = new OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(192));
        }
        /// <summary>
        /// Sets up the vertex buffers and the draw call once.
        /// </summary>
        public ElementGizmo()
        {
            _grabbedHandle = PointerCursor.Arrow;
            // Runs after _grabbedHandle is set to Arrow, so a new gizmo starts with no grabbed
            // handle and its draw resources ready.
            init_DrawCalls();
        }
    }
}
