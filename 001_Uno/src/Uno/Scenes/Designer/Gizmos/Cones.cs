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
using IndexType = Uno.Graphics.IndexType;

namespace Uno.Scenes.Designer.Gizmos
{
[Hide]
public class Cones
{
    /// <summary>
    /// Created lazily on first access with no locking, so first use is expected from the render
    /// thread, which also owns the GL context the buffers need.
    /// </summary>
    private static Cones instance;
    public static Cones Instance
    {
        get { return instance ?? (instance = new Cones()); }
    }
    /// <summary>
    /// Built once in the constructor: height 0.65, radius 0.1, 8 segments, 1 ring as passed to the
    /// generator; all GPU buffers are copies of this mesh, so changing it later has no effect on
    /// drawing.
    /// </summary>
    protected readonly ModelMesh coneMesh;
    DrawCall _draw_3fd92d92;
    DrawCall _draw_88246fc3;
    DrawCall _draw_88256fc3;
    DrawCall _draw_88266fc3;
    DrawCall _draw_d4ce3fca;
    DrawCall _draw_49693fca;
    DrawCall _draw_be043fca;
    void init_DrawCalls()
    {
        // Every buffer pair below is built from the same cone mesh, so all seven draw paths share
        // one index count; the "as" casts yield null if the mesh data is not ushort indices and
        // Float3 positions.
        DrawSingleCone_VertexPosition_3fd92d92_18_3_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        DrawSingleCone_VertexPosition_3fd92d92_18_3_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        DrawSingleCone_VertexPosition_cb3e2d92_18_3_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        DrawSingleCone_VertexPosition_cb3e2d92_18_3_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        DrawSingleCone_VertexPosition_290f2d92_18_3_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        DrawSingleCone_VertexPosition_290f2d92_18_3_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_88246fc3_6_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_88246fc3_6_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_88256fc3_7_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_88256fc3_7_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_88266fc3_8_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_88266fc3_8_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_d4ce3fca_6_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_d4ce3fca_6_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_49693fca_7_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_49693fca_7_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        Draw_VertexPosition_be043fca_8_0_0 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        Draw_VertexPosition_be043fca_8_0_1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        // Each draw call binds a program looked up by a fixed index in the app bundle; index and
        // program must stay paired with the attribute and uniform slots used in the draw methods.
        _draw_3fd92d92 = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(131));
        _draw_88246fc3 = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(132));
        _draw_88256fc3 = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(133));
        _draw_88266fc3 = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(134));
        _draw_d4ce3fca = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(135));
        _draw_49693fca = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(136));
        _draw_be043fca = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(137));
    }
    IndexBuffer DrawSingleCone_VertexPosition_3fd92d92_18_3_0;
    VertexBuffer DrawSingleCone_VertexPosition_3fd92d92_18_3_1;
    IndexBuffer DrawSingleCone_VertexPosition_cb3e2d92_18_3_0;
    VertexBuffer DrawSingleCone_VertexPosition_cb3e2d92_18_3_1;
    IndexBuffer DrawSingleCone_VertexPosition_290f2d92_18_3_0;
    VertexBuffer DrawSingleCone_VertexPosition_290f2d92_18_3_1;
    /// <summary>
    /// Draws the cone mesh three times in wireframe with one shared program, scaled per axis by
    /// (radius, radius, extent) and transformed by matrix then the camera's view-projection.
    /// </summary>
    public void DrawSingleCone(DrawContext dc, Float4x4 matrix, Float4 color, float radius, float extent)
    {
        // Wireframe stays on across all three passes and is turned off only at the end; an
        // exception in between would leave it enabled.
        Wireframe.Enable();
        // Row-vector order: the model matrix is applied first, then view-projection.
        var vp = Matrix.Mul(matrix, dc.Camera.ViewProjection);
        _draw_3fd92d92.Use();
        _draw_3fd92d92.BlendEnabled = true;
        _draw_3fd92d92.BlendSrcRgb = Blend.SrcAlpha;
        _draw_3fd92d92.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_3fd92d92.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_3fd92d92.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // Slot 1 is the scale, slot 2 the color, slot 3 the combined matrix, slot 0 the position
        // attribute; these indices must match program 131.
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[2], color);
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[3], vp);
        // Stride 12 is one Float3 of three 4-byte floats per vertex.
        _draw_3fd92d92.Attrib(_draw_3fd92d92.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, DrawSingleCone_VertexPosition_3fd92d92_18_3_1, 12, 0);
        _draw_3fd92d92.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, DrawSingleCone_VertexPosition_3fd92d92_18_3_0);
        // State is set again before each pass because Use() is called anew each time.
        _draw_3fd92d92.Use();
        _draw_3fd92d92.BlendEnabled = true;
        _draw_3fd92d92.BlendSrcRgb = Blend.SrcAlpha;
        _draw_3fd92d92.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_3fd92d92.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_3fd92d92.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[2], color);
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[3], vp);
        _draw_3fd92d92.Attrib(_draw_3fd92d92.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, DrawSingleCone_VertexPosition_cb3e2d92_18_3_1, 12, 0);
        _draw_3fd92d92.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, DrawSingleCone_VertexPosition_cb3e2d92_18_3_0);
        _draw_3fd92d92.Use();
        _draw_3fd92d92.BlendEnabled = true;
        _draw_3fd92d92.BlendSrcRgb = Blend.SrcAlpha;
        _draw_3fd92d92.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_3fd92d92.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_3fd92d92.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[2], color);
        _draw_3fd92d92.Uniform(_draw_3fd92d92.Program.AttributeAndUniformLocations[3], vp);
        _draw_3fd92d92.Attrib(_draw_3fd92d92.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, DrawSingleCone_VertexPosition_290f2d92_18_3_1, 12, 0);
        _draw_3fd92d92.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, DrawSingleCone_VertexPosition_290f2d92_18_3_0);
        Wireframe.Disable();
    }
    IndexBuffer Draw_VertexPosition_88246fc3_6_0_0;
    VertexBuffer Draw_VertexPosition_88246fc3_6_0_1;
    IndexBuffer Draw_VertexPosition_88256fc3_7_0_0;
    VertexBuffer Draw_VertexPosition_88256fc3_7_0_1;
    IndexBuffer Draw_VertexPosition_88266fc3_8_0_0;
    VertexBuffer Draw_VertexPosition_88266fc3_8_0_1;
    /// <summary>
    /// Draws the three axis cones with their own programs; the transform comes only from the gizmo
    /// matrix stored in the draw context, and colors are whatever the programs hold.
    /// </summary>
    public void Draw(DrawContext dc)
    {
        // GetValue reads the gizmo matrix that GizmoInstance places in the context; drawing
        // outside that setup has no such value.
        var wvp = Matrix.Mul(dc.GetValue<Context, Float4x4>(GizmoInstance.GizmoMatrix), dc.Camera.ViewProjection);
        _draw_88246fc3.Use();
        // Blend factors are set here but BlendEnabled is not, so blending depends on each draw
        // call's default.
        _draw_88246fc3.BlendSrcRgb = Blend.SrcAlpha;
        _draw_88246fc3.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_88246fc3.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_88246fc3.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_88246fc3.Uniform(_draw_88246fc3.Program.AttributeAndUniformLocations[1], wvp);
        _draw_88246fc3.Attrib(_draw_88246fc3.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_88246fc3_6_0_1, 12, 0);
        _draw_88246fc3.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_88246fc3_6_0_0);
        _draw_88256fc3.Use();
        _draw_88256fc3.BlendSrcRgb = Blend.SrcAlpha;
        _draw_88256fc3.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_88256fc3.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_88256fc3.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_88256fc3.Uniform(_draw_88256fc3.Program.AttributeAndUniformLocations[1], wvp);
        _draw_88256fc3.Attrib(_draw_88256fc3.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_88256fc3_7_0_1, 12, 0);
        _draw_88256fc3.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_88256fc3_7_0_0);
        _draw_88266fc3.Use();
        _draw_88266fc3.BlendSrcRgb = Blend.SrcAlpha;
        _draw_88266fc3.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_88266fc3.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_88266fc3.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_88266fc3.Uniform(_draw_88266fc3.Program.AttributeAndUniformLocations[1], wvp);
        _draw_88266fc3.Attrib(_draw_88266fc3.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_88266fc3_8_0_1, 12, 0);
        _draw_88266fc3.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_88266fc3_8_0_0);
    }
    IndexBuffer Draw_VertexPosition_d4ce3fca_6_0_0;
    VertexBuffer Draw_VertexPosition_d4ce3fca_6_0_1;
    IndexBuffer Draw_VertexPosition_49693fca_7_0_0;
    VertexBuffer Draw_VertexPosition_49693fca_7_0_1;
    IndexBuffer Draw_VertexPosition_be043fca_8_0_0;
    VertexBuffer Draw_VertexPosition_be043fca_8_0_1;
    /// <summary>
    /// Same as the parameterless Draw but with per-axis colors; transform is accepted yet ignored,
    /// the gizmo matrix from the context is used instead.
    /// </summary>
    public void Draw(DrawContext dc, Transform transform, Float4 xColor, Float4 yColor, Float4 zColor)
    {
        var wvp = Matrix.Mul(dc.GetValue<Context, Float4x4>(GizmoInstance.GizmoMatrix), dc.Camera.ViewProjection);
        _draw_d4ce3fca.Use();
        _draw_d4ce3fca.BlendSrcRgb = Blend.SrcAlpha;
        _draw_d4ce3fca.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_d4ce3fca.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_d4ce3fca.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // Slot 1 is color and slot 2 the matrix for programs 135 to 137, unlike the other
        // overload's slot 1 matrix.
        _draw_d4ce3fca.Uniform(_draw_d4ce3fca.Program.AttributeAndUniformLocations[1], xColor);
        _draw_d4ce3fca.Uniform(_draw_d4ce3fca.Program.AttributeAndUniformLocations[2], wvp);
        _draw_d4ce3fca.Attrib(_draw_d4ce3fca.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_d4ce3fca_6_0_1, 12, 0);
        _draw_d4ce3fca.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_d4ce3fca_6_0_0);
        _draw_49693fca.Use();
        _draw_49693fca.BlendSrcRgb = Blend.SrcAlpha;
        _draw_49693fca.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_49693fca.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_49693fca.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_49693fca.Uniform(_draw_49693fca.Program.AttributeAndUniformLocations[1], yColor);
        _draw_49693fca.Uniform(_draw_49693fca.Program.AttributeAndUniformLocations[2], wvp);
        _draw_49693fca.Attrib(_draw_49693fca.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_49693fca_7_0_1, 12, 0);
        _draw_49693fca.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_49693fca_7_0_0);
        _draw_be043fca.Use();
        _draw_be043fca.BlendSrcRgb = Blend.SrcAlpha;
        _draw_be043fca.BlendSrcAlpha = Blend.SrcAlpha;
        _draw_be043fca.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _draw_be043fca.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _draw_be043fca.Uniform(_draw_be043fca.Program.AttributeAndUniformLocations[1], zColor);
        _draw_be043fca.Uniform(_draw_be043fca.Program.AttributeAndUniformLocations[2], wvp);
        _draw_be043fca.Attrib(_draw_be043fca.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, Draw_VertexPosition_be043fca_8_0_1, 12, 0);
        _draw_be043fca.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, Draw_VertexPosition_be043fca_8_0_0);
    }
    public Cones()
    {
        // Must run before init_DrawCalls, which reads coneMesh to fill every buffer.
        coneMesh = MeshGenerator.CreateCone(0.65f, 0.1f, 8, 1);
        this.init_DrawCalls();
    }
}
}
