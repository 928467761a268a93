/*
 * Draws a small cube marker for a scene entity and lets a ray pick it. The cube is drawn only
 * through the designer's draw hook. The constructor builds the mesh, scaling matrix and draw call
 * once, and DesignerDraw reuses them on every call. HandleEvent tests the pick ray against a box
 * in the entity's own space.
 */
using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Geometry;
using Uno.Scenes.Designer;
using Uno.Content;
using Uno.Content.Models;
using OpenGL;
namespace MiveLix
{
    [ComponentOf("Uno.Scenes.Entity")]
    public class SplinePoint:Component, IDesignerDraw, IHandleEvent
    {
        void init_DrawCalls()
        {
            _scalingMatrix = Matrix.Scaling(new Float3(2.0f));
            _mesh = new Mesh(MeshGenerator.CreateCube(new Float3(0.0f), 0.5f));
            _draw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(216)));
        }
        Float4x4 _scalingMatrix;
        Mesh _mesh;
        global::OpenGL.DrawCall _draw;
        public virtual void DesignerDraw(DrawContext dc)
        {
            _draw.Use();
            // Scaling comes first, so the cube is doubled in object space before the entity's
            // absolute transform places it and the camera's view-projection projects it.
            _draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], (Matrix.Mul(Matrix.Mul(_scalingMatrix, Transform.Absolute), dc.Camera.ViewProjection)));
            _draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], _mesh.FirstBatch.Positions.DataType, _mesh.FirstBatch.Positions.VertexBuffer, _mesh.FirstBatch.Positions.StrideInBytes, 0);
            _draw.Draw(_mesh.FirstBatch.VertexCount, _mesh.FirstBatch.Indices.DataType, _mesh.FirstBatch.Indices.IndexBuffer);
        }
        // Implementation of IHandleEvent
        public virtual bool HandleEvent(Context sc)
        {
            // Picking uses a fixed object-space box of half size 1, the drawn cube's, so the hit
            // volume does not follow the drawn mesh if its size or scaling changes.
            var pickBox = new Box(new Float3(-1.0f, -1.0f, -1.0f), new Float3(1.0f, 1.0f, 1.0f));
            float intersectionDepth;
            // The ray is taken relative to Transform, which is why the fixed box can be tested
            // without transforming it.
            if ((Collision.RayIntersectsBox(sc.GetObjectRay(Transform), pickBox, out intersectionDepth)))
            {
                sc.Hit(this);
            }

            // Returns false whether or not the ray hit; a hit is reported only through sc.Hit.
            return false;
        }
        public SplinePoint()
        {
            init_DrawCalls();
        }
    }
}
