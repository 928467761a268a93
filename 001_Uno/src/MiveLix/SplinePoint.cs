using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Geometry;
using Uno.Scenes.Designer;
using Uno.Content;
using Uno.Content.Models;
using OpenGL;
using float3 = Uno.Float3;
using float4x4 = Uno.Float4x4;
namespace MiveLix
{
    /// <summary>
    /// Marks a path control point as a cube that the designer draws and can pick with a ray.
    /// </summary>
    [ComponentOf("Uno.Scenes.Entity")]
    public class SplinePoint:Component, IDesignerDraw, IHandleEvent
    {
        void init_DrawCalls()
        {
            DesignerDraw_ScalingMatrix_1d23c1a4_6_43_6 = Matrix.Scaling(new float3(2.0f));
            DesignerDraw_Mesh_1d23c1a4_14_0_7 = new Mesh(MeshGenerator.CreateCube(new float3(0.0f), 0.5f));
            _draw_1d23c1a4 = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(216)));
        }
        float4x4 DesignerDraw_ScalingMatrix_1d23c1a4_6_43_6;
        Mesh DesignerDraw_Mesh_1d23c1a4_14_0_7;
        global::OpenGL.DrawCall _draw_1d23c1a4;
        public virtual void DesignerDraw(DrawContext dc)
        {
            var self = this;
            _draw_1d23c1a4.Use();
            // Scale is applied first, then the entity's absolute transform, then view-projection;
            // the 0.5 cube scaled by 2 fills the same extent the pick box tests.
            _draw_1d23c1a4.Uniform(_draw_1d23c1a4.Program.AttributeAndUniformLocations[1], (Matrix.Mul(Matrix.Mul(self.DesignerDraw_ScalingMatrix_1d23c1a4_6_43_6, self.Transform.Absolute), dc.Camera.ViewProjection)));
            _draw_1d23c1a4.Attrib(_draw_1d23c1a4.Program.AttributeAndUniformLocations[0], DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.Positions.DataType, DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.Positions.VertexBuffer, DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.Positions.StrideInBytes, 0);
            _draw_1d23c1a4.Draw(DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.VertexCount, DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.Indices.DataType, DesignerDraw_Mesh_1d23c1a4_14_0_7.FirstBatch.Indices.IndexBuffer);
        }
        // Implementation of IHandleEvent
        public virtual bool HandleEvent(Context sc)
        {
            var self = this;
            Box local;
            // Picking uses a fixed object-space box of half size 1, the drawn cube's, so the hit
            // volume does not follow the drawn mesh if its size or scaling changes.
            local = new Box(new float3(-1.0f, -1.0f, -1.0f), new float3(1.0f, 1.0f, 1.0f));
            float intersectionDepth;
            if ((Collision.RayIntersectsBox(sc.GetObjectRay(self.Transform), local, out intersectionDepth)))
            {
                sc.Hit(this);
            }

            // Always returns false even after a hit, so the event keeps going to other handlers.
            return false;
        }
        public SplinePoint()
        {
            var self = this;
            self.init_DrawCalls();
        }
    }
}
