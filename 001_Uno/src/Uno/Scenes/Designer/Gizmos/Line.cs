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
    /// <summary>
    /// Lazily created singleton sharing one pair of draw calls for all lines.
    /// </summary>
    private static Line instance;
    public static Line Instance
    {
        get { return instance ?? (instance = new Line()); }
    }
    DrawCall _draw_a0fd050f;
    DrawCall _draw_bd706da0;
    void init_DrawCalls()
    {
        // Each vertex holds only a parameter 0 or 1; the programs place it at from or to, so two
        // vertices make one line.
        var Draw_pos_a0fd050f_3_6_0 = new float[]{ 0f, 1f };
        Draw_pos_a0fd050f_3_6_1 = new VertexBuffer(BufferConverters.ToBuffer(Draw_pos_a0fd050f_3_6_0), Usage.Immutable);
        // Both overloads take their vertex count from this array, always 2.
        Draw_Positions_a0fd050f_3_1_4 = Draw_pos_a0fd050f_3_6_0;
        Draw_VertexPosition_bd706da0_10_4_1 = new VertexBuffer(BufferConverters.ToBuffer(Draw_pos_a0fd050f_3_6_0), Usage.Immutable);
        _draw_a0fd050f = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(139));
        _draw_bd706da0 = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(140));
    }
    VertexBuffer Draw_pos_a0fd050f_3_6_1;
    float[] Draw_Positions_a0fd050f_3_1_4;
    public void Draw(Float2 from, Float2 to, Float4 color)
    {
        _draw_a0fd050f.Use();
        // The alpha channel of color is used as line width in pixels, not opacity; blending is not
        // enabled in this overload.
        _draw_a0fd050f.LineWidth = color.W;
        _draw_a0fd050f.PrimitiveType = PrimitiveType.Lines;
        _draw_a0fd050f.Uniform(_draw_a0fd050f.Program.AttributeAndUniformLocations[1], from);
        _draw_a0fd050f.Uniform(_draw_a0fd050f.Program.AttributeAndUniformLocations[2], to);
        // Viewport size is passed so from and to, given in pixels, can be mapped to clip space.
        _draw_a0fd050f.Uniform(_draw_a0fd050f.Program.AttributeAndUniformLocations[3], (float)Application.Viewport.Size.X);
        _draw_a0fd050f.Uniform(_draw_a0fd050f.Program.AttributeAndUniformLocations[4], (float)Application.Viewport.Size.Y);
        _draw_a0fd050f.Uniform(_draw_a0fd050f.Program.AttributeAndUniformLocations[5], color);
        // Stride 4 is one float per vertex.
        _draw_a0fd050f.Attrib(_draw_a0fd050f.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float, Draw_pos_a0fd050f_3_6_1, 4, 0);
        _draw_a0fd050f.DrawArrays(Draw_Positions_a0fd050f_3_1_4.Length);
    }
    VertexBuffer Draw_VertexPosition_bd706da0_10_4_1;
    /// <summary>
    /// World-space line: endpoints go through the camera's view-projection only, since the model
    /// matrix is identity.
    /// </summary>
    public void Draw(DrawContext dc, Float3 from, Float3 to, Float4 color)
    {
        _draw_bd706da0.Use();
        _draw_bd706da0.BlendEnabled = true;
        _draw_bd706da0.BlendSrcRgb = Blend.SrcAlpha;
        _draw_bd706da0.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_bd706da0.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_bd706da0.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_bd706da0.PrimitiveType = PrimitiveType.Lines;
        _draw_bd706da0.Uniform(_draw_bd706da0.Program.AttributeAndUniformLocations[1], from);
        _draw_bd706da0.Uniform(_draw_bd706da0.Program.AttributeAndUniformLocations[2], to);
        _draw_bd706da0.Uniform(_draw_bd706da0.Program.AttributeAndUniformLocations[3], color);
        _draw_bd706da0.Uniform(_draw_bd706da0.Program.AttributeAndUniformLocations[4], Matrix.Mul(Float4x4.Identity, dc.Camera.ViewProjection));
        _draw_bd706da0.Attrib(_draw_bd706da0.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float, Draw_VertexPosition_bd706da0_10_4_1, 4, 0);
        _draw_bd706da0.DrawArrays(Draw_Positions_a0fd050f_3_1_4.Length);
    }
    public Line()
    {
        this.init_DrawCalls();
    }
}
}
