/*
 * Draws single line segments: in screen space from 2D endpoints, or in world space from 3D
 * endpoints, each path with its own registry program. Both paths upload the same two-value array
 * {0, 1} into their own immutable vertex buffers. The buffers therefore supply only one float per
 * vertex, while the endpoints, color and matrices arrive as uniforms.
 */
using Uno.Graphics;
using Uno;
using Uno.Platform;
using OpenGL;
using Uno.Scenes.Designer.Gizmos;
using Uno.Compiler.Internal;
using Uno.Content.Models;
using Uno.Collections;
using Uno.Text;
using Uno.IO;
using Uno.Scenes;
using Uno.Content;

namespace Uno.Scenes.Designer.Gizmos
{
[Hide]
public class Line
{
    private static Line instance;
    public static Line Instance
    {
        get { return instance ?? (instance = new Line()); }
    }
    DrawCall _screenLineDraw;
    DrawCall _worldLineDraw;
    void init_DrawCalls()
    {
        // The values 0 and 1 give exactly two vertices, which form one line. _positions keeps the
        // array so that its length serves as the vertex count in both Draw methods.
        var positions = new float[]{ 0f, 1f };
        _screenLineVertices = new VertexBuffer(BufferConverters.ToBuffer(positions), Usage.Immutable);
        _positions = positions;
        _worldLineVertices = new VertexBuffer(BufferConverters.ToBuffer(positions), Usage.Immutable);
        _screenLineDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(139));
        _worldLineDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(140));
    }
    VertexBuffer _screenLineVertices;
    float[] _positions;
    public void Draw(Float2 from, Float2 to, Float4 color)
    {
        _screenLineDraw.Use();
        // The line width comes from color.W; for example, W = 2 requests a width of 2.
        _screenLineDraw.LineWidth = color.W;
        _screenLineDraw.PrimitiveType = PrimitiveType.Lines;
        _screenLineDraw.Uniform(_screenLineDraw.Program.AttributeAndUniformLocations[1], from);
        _screenLineDraw.Uniform(_screenLineDraw.Program.AttributeAndUniformLocations[2], to);
        // Viewport width and height are cast to float and sent as two uniforms. They are read on
        // each call, so a changed viewport size is picked up.
        _screenLineDraw.Uniform(_screenLineDraw.Program.AttributeAndUniformLocations[3], (float)Application.Viewport.Size.X);
        _screenLineDraw.Uniform(_screenLineDraw.Program.AttributeAndUniformLocations[4], (float)Application.Viewport.Size.Y);
        _screenLineDraw.Uniform(_screenLineDraw.Program.AttributeAndUniformLocations[5], color);
        // Each vertex is a single float, hence the 4-byte stride.
        _screenLineDraw.Attrib(_screenLineDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float, _screenLineVertices, 4, 0);
        _screenLineDraw.DrawArrays(_positions.Length);
    }
    VertexBuffer _worldLineVertices;
    /// <summary>
    /// Unlike the screen-space path, this one enables alpha blending and leaves the line width as
    /// the DrawCall already has it.
    /// </summary>
    public void Draw(DrawContext dc, Float3 from, Float3 to, Float4 color)
    {
        _worldLineDraw.Use();
        _worldLineDraw.BlendEnabled = true;
        _worldLineDraw.BlendSrcRgb = Blend.SrcAlpha;
        _worldLineDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _worldLineDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _worldLineDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _worldLineDraw.PrimitiveType = PrimitiveType.Lines;
        _worldLineDraw.Uniform(_worldLineDraw.Program.AttributeAndUniformLocations[1], from);
        _worldLineDraw.Uniform(_worldLineDraw.Program.AttributeAndUniformLocations[2], to);
        _worldLineDraw.Uniform(_worldLineDraw.Program.AttributeAndUniformLocations[3], color);
        // Multiplying by the identity leaves ViewProjection unchanged, so from and to are used as
        // world coordinates with no model transform.
        _worldLineDraw.Uniform(_worldLineDraw.Program.AttributeAndUniformLocations[4], Matrix.Mul(Float4x4.Identity, dc.Camera.ViewProjection));
        _worldLineDraw.Attrib(_worldLineDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float, _worldLineVertices, 4, 0);
        _worldLineDraw.DrawArrays(_positions.Length);
    }
    public Line()
    {
        this.init_DrawCalls();
    }
}
}
