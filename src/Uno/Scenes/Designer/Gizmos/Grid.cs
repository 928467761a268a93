/*
 * Builds a square line grid spanning -1 to 1 on both axes and draws it as alpha-blended lines with
 * one registry program. The constructor fills GrayVertices with endpoint pairs, one pair per line,
 * and BlackVertices with the two center lines. It then calls init_DrawCalls, which creates a
 * dynamic vertex buffer that Draw refills from GrayVertices on every call.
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
public class Grid
{
    private static Grid instance;
    public static Grid Instance
    {
        get { return instance ?? (instance = new Grid()); }
    }
    public Float2[] GrayVertices;
    public Float2[] BlackVertices;
    /// <summary>
    /// With 80 divisions, each loop runs i = 0..80. That gives 81 lines per direction with 2
    /// vertices each, so GrayVertices holds 324 vertices.
    /// </summary>
    int resX = 80;
    int resY = 80;
    DrawCall _draw;
    void init_DrawCalls()
    {
        _vertices = new VertexBuffer(Usage.Dynamic);
        _draw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(138));
    }
    VertexBuffer _vertices;
    public void Draw(DrawContext dc, Float4x4 abs, Float3 absLightPos)
    {
        // Re-uploading on every call means changes to the public GrayVertices array show up on the
        // next Draw.
        _vertices.Update(BufferConverters.ToBuffer(GrayVertices));
        _draw.Use();
        _draw.BlendEnabled = true;
        _draw.BlendSrcRgb = Blend.SrcAlpha;
        _draw.BlendSrcAlpha = Blend.SrcAlpha;
        _draw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // With depth writes off, the grid does not hide geometry drawn after it.
        _draw.WriteDepth = false;
        _draw.CullFace = PolygonFace.None;
        _draw.PrimitiveType = PrimitiveType.Lines;
        _draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], abs);
        _draw.Uniform(_draw.Program.AttributeAndUniformLocations[2], absLightPos);
        // Only the clear color's RGB is passed to the shader; its alpha is dropped.
        _draw.Uniform(_draw.Program.AttributeAndUniformLocations[3], new Float3(Application.ClearColor.X, Application.ClearColor.Y, Application.ClearColor.Z));
        _draw.Uniform(_draw.Program.AttributeAndUniformLocations[4], Matrix.Mul(abs, dc.Camera.ViewProjection));
        _draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _vertices, 8, 0);
        // Consecutive vertex pairs form lines, so 324 vertices give 162 lines.
        _draw.DrawArrays(GrayVertices.Length);
    }
    public Grid()
    {
        var verts = new List<Float2>();
        for (int i = 0; i <= resX; ++i)
        {
            // Maps i from 0..resX onto -1..1. With resX 80, i = 0 gives -1, i = 40 gives 0 and i =
            // 80 gives 1, in steps of 0.025.
            var x = (float)i / resX * 2.0f - 1.0f;
            verts.Add(new Float2(x, -1));
            verts.Add(new Float2(x, 1));
        }
        for (int i = 0; i <= resY; ++i)
        {
            var y = (float)i / resY * 2.0f - 1.0f;
            verts.Add(new Float2(-1, y));
            verts.Add(new Float2(1, y));
        }
        GrayVertices = verts.ToArray();
        var blackVerts = new List<Float2>();
        // resX / 2 is integer division, so for 80 the center index is 40 and mid is 0. An odd
        // value such as 81 would round down to 40, giving mid ≈ -0.012.
        var mid = (float)(resX / 2) / resX * 2.0f - 1.0f;
        blackVerts.Add(new Float2(mid, -1f));
        blackVerts.Add(new Float2(mid, 1f));
        mid = (float)(resY / 2) / resY * 2.0f - 1.0f;
        blackVerts.Add(new Float2(-1f, mid));
        blackVerts.Add(new Float2(1f, mid));
        BlackVertices = blackVerts.ToArray();
        this.init_DrawCalls();
    }
}
}
