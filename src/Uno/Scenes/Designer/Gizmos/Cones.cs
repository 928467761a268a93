/*
 * Draws cone-shaped gizmo meshes using shader programs fetched from the app bundle registry. The
 * shared instance is created lazily and builds one cone mesh in its constructor. init_DrawCalls
 * then uploads that mesh's indices and positions into immutable buffers, one index/vertex pair per
 * draw pass, and creates seven DrawCall objects. DrawSingleCone renders the cone three times in
 * wireframe with a matrix, scale and color from the caller. The two Draw overloads each render
 * three passes, one per axis program, using the gizmo matrix stored in the DrawContext.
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
using IndexType = Uno.Graphics.IndexType;

namespace Uno.Scenes.Designer.Gizmos
{
/// <summary>
/// Callers can reach it through Instance, but the constructor is public and each new object builds
/// its own mesh and its own set of GPU buffers.
/// </summary>
[Hide]
public class Cones
{
    private static Cones instance;
    /// <summary>
    /// The null-coalescing assignment creates the object on first access and returns that same
    /// object on every later access.
    /// </summary>
    public static Cones Instance
    {
        get { return instance ?? (instance = new Cones()); }
    }
    /// <summary>
    /// A single mesh feeds every buffer and every index count. Indices.Data is read with an 'as
    /// ushort[]' cast. If it held another array type, the cast would yield null and the .Length
    /// calls in the draw methods would throw.
    /// </summary>
    protected readonly ModelMesh coneMesh;
    /// <summary>
    /// One DrawCall per pass: a single-cone program, three per-axis programs and three per-axis
    /// colored programs, each wrapping its own program from the registry.
    /// </summary>
    DrawCall _singleConeDraw;
    DrawCall _xConeDraw;
    DrawCall _yConeDraw;
    DrawCall _zConeDraw;
    DrawCall _xColoredConeDraw;
    DrawCall _yColoredConeDraw;
    DrawCall _zColoredConeDraw;
    /// <summary>
    /// Reads coneMesh for every buffer, so it can only run after the constructor has created the
    /// mesh.
    /// </summary>
    void init_DrawCalls()
    {
        // Each index/vertex pair is a separate immutable upload of the same mesh data, so all nine
        // pairs hold identical contents. Nothing in this class updates them after this point.
        _singleConeIndices1 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _singleConeVertices1 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _singleConeIndices2 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _singleConeVertices2 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _singleConeIndices3 = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _singleConeVertices3 = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _xConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _xConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _yConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _yConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _zConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _zConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _xColoredConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _xColoredConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _yColoredConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _yColoredConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        _zColoredConeIndices = new IndexBuffer(BufferConverters.ToBuffer(coneMesh.Indices.Data as ushort[]), Usage.Immutable);
        _zColoredConeVertices = new VertexBuffer(BufferConverters.ToBuffer(coneMesh.Positions.Data as Float3[]), Usage.Immutable);
        // Each program is looked up in AppBundleRegistry by a fixed index and cast explicitly to
        // OpenGL.Program. An object of another type at that index would make the cast throw.
        _singleConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(131));
        _xConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(132));
        _yConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(133));
        _zConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(134));
        _xColoredConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(135));
        _yColoredConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(136));
        _zColoredConeDraw = new DrawCall((OpenGL.Program)AppBundleRegistry.Get(137));
    }
    /// <summary>
    /// Buffer pairs for the three passes of DrawSingleCone: pass n binds indices n together with
    /// vertices n.
    /// </summary>
    IndexBuffer _singleConeIndices1;
    VertexBuffer _singleConeVertices1;
    IndexBuffer _singleConeIndices2;
    VertexBuffer _singleConeVertices2;
    IndexBuffer _singleConeIndices3;
    VertexBuffer _singleConeVertices3;
    /// <summary>
    /// Draws the cone at the given matrix with SrcAlpha/OneMinusSrcAlpha blending. radius and
    /// extent reach the shader as one Float3 (radius, radius, extent); for example, radius 0.5 and
    /// extent 2 give (0.5, 0.5, 2).
    /// </summary>
    public void DrawSingleCone(DrawContext dc, Float4x4 matrix, Float4 color, float radius, float extent)
    {
        // Enable and Disable bracket all three passes, so wireframe mode covers exactly this
        // method's draws.
        Wireframe.Enable();
        // The caller's matrix is combined with the camera's ViewProjection, so the shader receives
        // a single matrix for the whole transform.
        var vp = Matrix.Mul(matrix, dc.Camera.ViewProjection);
        _singleConeDraw.Use();
        _singleConeDraw.BlendEnabled = true;
        _singleConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _singleConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _singleConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _singleConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // In this program, locations 1 to 3 are the scale, color and matrix uniforms, and location
        // 0 is the position attribute. The other programs use different layouts, so these indices
        // cannot be copied between DrawCalls.
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[2], color);
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[3], vp);
        // Stride 12 is the byte size of one Float3 (3 × 4 bytes). Offset 0 matches the tightly
        // packed Float3[] positions.
        _singleConeDraw.Attrib(_singleConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _singleConeVertices1, 12, 0);
        // The index count is read again from coneMesh on every draw. It matches the uploaded
        // buffers only while the mesh's index array stays unchanged.
        _singleConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _singleConeIndices1);
        // The second and third passes repeat the full state and uniform setup with identical
        // values; only the bound buffer pair changes.
        _singleConeDraw.Use();
        _singleConeDraw.BlendEnabled = true;
        _singleConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _singleConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _singleConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _singleConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[2], color);
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[3], vp);
        _singleConeDraw.Attrib(_singleConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _singleConeVertices2, 12, 0);
        _singleConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _singleConeIndices2);
        _singleConeDraw.Use();
        _singleConeDraw.BlendEnabled = true;
        _singleConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _singleConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _singleConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _singleConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[1], new Float3(radius, radius, extent));
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[2], color);
        _singleConeDraw.Uniform(_singleConeDraw.Program.AttributeAndUniformLocations[3], vp);
        _singleConeDraw.Attrib(_singleConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _singleConeVertices3, 12, 0);
        _singleConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _singleConeIndices3);
        Wireframe.Disable();
    }
    IndexBuffer _xConeIndices;
    VertexBuffer _xConeVertices;
    IndexBuffer _yConeIndices;
    VertexBuffer _yConeVertices;
    IndexBuffer _zConeIndices;
    VertexBuffer _zConeVertices;
    /// <summary>
    /// Draws the three axis cones in order X, Y, Z. Every pass receives the same matrix and
    /// identical geometry, so any difference between the axes comes from the three programs.
    /// </summary>
    public void Draw(DrawContext dc)
    {
        // The world part comes from the GizmoMatrix value held by the DrawContext, not from a
        // parameter. The result therefore depends on what the context holds at call time.
        var wvp = Matrix.Mul(dc.GetValue<Context, Float4x4>(GizmoInstance.GizmoMatrix), dc.Camera.ViewProjection);
        _xConeDraw.Use();
        _xConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _xConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _xConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _xConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // In the uncolored axis programs, location 1 is the matrix and location 0 the position
        // attribute; these programs take no color uniform.
        _xConeDraw.Uniform(_xConeDraw.Program.AttributeAndUniformLocations[1], wvp);
        _xConeDraw.Attrib(_xConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _xConeVertices, 12, 0);
        _xConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _xConeIndices);
        _yConeDraw.Use();
        _yConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _yConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _yConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _yConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _yConeDraw.Uniform(_yConeDraw.Program.AttributeAndUniformLocations[1], wvp);
        _yConeDraw.Attrib(_yConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _yConeVertices, 12, 0);
        _yConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _yConeIndices);
        _zConeDraw.Use();
        _zConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _zConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _zConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _zConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _zConeDraw.Uniform(_zConeDraw.Program.AttributeAndUniformLocations[1], wvp);
        _zConeDraw.Attrib(_zConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _zConeVertices, 12, 0);
        _zConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _zConeIndices);
    }
    IndexBuffer _xColoredConeIndices;
    VertexBuffer _xColoredConeVertices;
    IndexBuffer _yColoredConeIndices;
    VertexBuffer _yColoredConeVertices;
    IndexBuffer _zColoredConeIndices;
    VertexBuffer _zColoredConeVertices;
    /// <summary>
    /// Same as Draw(dc) but with per-axis colors; transform is accepted yet ignored,
    /// the gizmo matrix from the context is used instead.
    /// </summary>
    public void Draw(DrawContext dc, Transform transform, Float4 xColor, Float4 yColor, Float4 zColor)
    {
        var wvp = Matrix.Mul(dc.GetValue<Context, Float4x4>(GizmoInstance.GizmoMatrix), dc.Camera.ViewProjection);
        _xColoredConeDraw.Use();
        _xColoredConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _xColoredConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _xColoredConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _xColoredConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        // In the colored programs, location 1 takes the axis color and location 2 the matrix, one
        // slot later than in the uncolored axis programs.
        _xColoredConeDraw.Uniform(_xColoredConeDraw.Program.AttributeAndUniformLocations[1], xColor);
        _xColoredConeDraw.Uniform(_xColoredConeDraw.Program.AttributeAndUniformLocations[2], wvp);
        _xColoredConeDraw.Attrib(_xColoredConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _xColoredConeVertices, 12, 0);
        _xColoredConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _xColoredConeIndices);
        _yColoredConeDraw.Use();
        _yColoredConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _yColoredConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _yColoredConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _yColoredConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _yColoredConeDraw.Uniform(_yColoredConeDraw.Program.AttributeAndUniformLocations[1], yColor);
        _yColoredConeDraw.Uniform(_yColoredConeDraw.Program.AttributeAndUniformLocations[2], wvp);
        _yColoredConeDraw.Attrib(_yColoredConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _yColoredConeVertices, 12, 0);
        _yColoredConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _yColoredConeIndices);
        _zColoredConeDraw.Use();
        _zColoredConeDraw.BlendSrcRgb = Blend.SrcAlpha;
        _zColoredConeDraw.BlendSrcAlpha = Blend.SrcAlpha;
        _zColoredConeDraw.BlendDstRgb = Blend.OneMinusSrcAlpha;
        _zColoredConeDraw.BlendDstAlpha = Blend.OneMinusSrcAlpha;
        _zColoredConeDraw.Uniform(_zColoredConeDraw.Program.AttributeAndUniformLocations[1], zColor);
        _zColoredConeDraw.Uniform(_zColoredConeDraw.Program.AttributeAndUniformLocations[2], wvp);
        _zColoredConeDraw.Attrib(_zColoredConeDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _zColoredConeVertices, 12, 0);
        _zColoredConeDraw.Draw((coneMesh.Indices.Data as ushort[]).Length, IndexType.UShort, _zColoredConeIndices);
    }
    public Cones()
    {
        // The mesh arguments are constants, so every instance gets the same cone geometry. The
        // mesh must exist before init_DrawCalls runs.
        coneMesh = MeshGenerator.CreateCone(0.65f, 0.1f, 8, 1);
        this.init_DrawCalls();
    }
}
}
