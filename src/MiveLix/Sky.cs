/*
 * Renders a unit sphere, scaled by 100 and centred on the owning entity, as a backdrop in the
 * scene's render passes. The constructor builds the mesh, scale matrix, packed colour and draw
 * calls once, and Draw reuses them every frame. Draw chooses a prebuilt draw call by the type of
 * dc.Pass. It binds that program's attributes and uniforms by position in
 * AttributeAndUniformLocations, then issues one indexed draw of the mesh's first batch. The
 * emissive pass, and any pass type not tested, draw nothing.
 */
using Uno;
using Uno.Graphics;
using Uno.IO;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Lorsara.WowFactory;

namespace MiveLix
{
    // Draws a large sphere around the scene as the sky.
    [ComponentOf("Uno.Scenes.Entity")]
    public class Sky : Uno.Scenes.Component, IDraw
    {
        /// <summary>
        /// This uniform scale of 100 is placed before Transform.Absolute in every world matrix, so
        /// the unit sphere is enlarged in its own space before the entity transform applies.
        /// </summary>
        Float4x4 _scalingMatrix;
        Mesh _mesh;
        Float4 _pixelColor;
        OpenGL.DrawCall _diffuseShininessDraw;
        OpenGL.DrawCall _normalDepthDraw;
        OpenGL.DrawCall _depthDraw;
        OpenGL.DrawCall _emissiveDraw;
        OpenGL.DrawCall _defaultDraw;

        /// <summary>
        /// Drops w, so Draw can take the rotation part from the view matrix's rows.
        /// </summary>
        static Float3 Xyz(Float4 v)
        {
            return new Float3(v.X, v.Y, v.Z);
        }

        public virtual void Draw(DrawContext dc)
        {
            // Only the mesh's first batch is drawn, and its vertex count and index buffer feed
            // each pass's Draw call.
            var batch = _mesh.FirstBatch;
            if (dc.Pass is DiffuseShininessPass)
            {
                var draw = _diffuseShininessDraw;
                // Location slots are read by position, so each index used below must match the
                // order of attributes and uniforms in the bundled program.
                var locations = draw.Program.AttributeAndUniformLocations;
                draw.Use();
                // With culling off, faces are drawn whichever way they point, which keeps the
                // sphere visible when the camera is inside it.
                draw.CullFace = PolygonFace.None;
                draw.Uniform(locations[1], Matrix.Mul(Matrix.Mul(_scalingMatrix, Transform.Absolute), dc.Camera.ViewProjection));
                draw.Uniform(locations[2], _pixelColor);
                draw.Attrib(locations[0], batch.Positions.DataType, batch.Positions.VertexBuffer, batch.Positions.StrideInBytes, 0);
                draw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
            }
            else if (dc.Pass is NormalDepthPass)
            {
                var world = Matrix.Mul(_scalingMatrix, Transform.Absolute);
                var draw = _normalDepthDraw;
                var locations = draw.Program.AttributeAndUniformLocations;
                draw.Use();
                draw.CullFace = PolygonFace.None;
                var view = dc.Camera.View;
                // The first three rows, without w, form the view's upper 3x3 and drop its
                // translation.
                draw.Uniform(locations[2], new Float3x3(Xyz(view[0]), Xyz(view[1]), Xyz(view[2])));
                draw.Uniform(locations[3], dc.Camera.ZNear);
                // The depth range is passed as a span rather than as the far plane: ZNear 1 and
                // ZFar 1001 give 1000.
                draw.Uniform(locations[4], dc.Camera.ZFar - dc.Camera.ZNear);
                draw.Uniform(locations[5], Matrix.Mul(world, dc.Camera.ViewProjection));
                draw.Uniform(locations[6], Matrix.Mul(world, dc.Camera.View));
                // The inverse transpose of world is the usual matrix for transforming normals.
                draw.Uniform(locations[7], Matrix.Transpose(Matrix.Invert(world)));
                draw.Attrib(locations[0], batch.Positions.DataType, batch.Positions.VertexBuffer, batch.Positions.StrideInBytes, 0);
                draw.Attrib(locations[1], batch.Normals.DataType, batch.Normals.VertexBuffer, batch.Normals.StrideInBytes, 0);
                draw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
            }
            else if (dc.Pass is DepthPass)
            {
                var world = Matrix.Mul(_scalingMatrix, Transform.Absolute);
                var draw = _depthDraw;
                var locations = draw.Program.AttributeAndUniformLocations;
                draw.Use();
                draw.CullFace = PolygonFace.None;
                draw.Uniform(locations[1], dc.Camera.ZNear);
                draw.Uniform(locations[2], dc.Camera.ZFar - dc.Camera.ZNear);
                draw.Uniform(locations[3], Matrix.Mul(world, dc.Camera.ViewProjection));
                draw.Uniform(locations[4], Matrix.Mul(world, dc.Camera.View));
                draw.Attrib(locations[0], batch.Positions.DataType, batch.Positions.VertexBuffer, batch.Positions.StrideInBytes, 0);
                draw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
            }
            else if (dc.Pass is EmissivePass)
            {
                // Nothing is drawn in the emissive pass.
                return;
            }
            else if (dc.Pass is DefaultPass)
            {
                var world = Matrix.Mul(_scalingMatrix, Transform.Absolute);
                var draw = _defaultDraw;
                var locations = draw.Program.AttributeAndUniformLocations;
                draw.Use();
                draw.CullFace = PolygonFace.None;
                draw.Uniform(locations[2], dc.Environment.LightDirection);
                draw.Uniform(locations[3], dc.Environment.DiffuseLightColor);
                // Multiplying by a zero vector makes the ambient uniform zero.
                draw.Uniform(locations[4], new Float3(0f) * dc.Environment.AmbientLightColor);
                draw.Uniform(locations[5], dc.Camera.Transform.AbsolutePosition);
                draw.Uniform(locations[6], Matrix.Mul(world, dc.Camera.ViewProjection));
                draw.Uniform(locations[7], world);
                draw.Uniform(locations[8], Matrix.Transpose(Matrix.Invert(world)));
                draw.Attrib(locations[0], batch.Positions.DataType, batch.Positions.VertexBuffer, batch.Positions.StrideInBytes, 0);
                draw.Attrib(locations[1], batch.Normals.DataType, batch.Normals.VertexBuffer, batch.Normals.StrideInBytes, 0);
                draw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
            }
        }

        void init_DrawCalls()
        {
            _scalingMatrix = new Uno.Float4x4(100f, 0f, 0f, 0f, 0f, 100f, 0f, 0f, 0f, 0f, 100f, 0f, 0f, 0f, 0f, 1f);
            _mesh = new Uno.Scenes.Mesh(global::Uno.Content.Models.MeshGenerator.CreateSphere(new Uno.Float3(0f), 1f, 32, 32));
            // RGB is black, and w holds two floats packed by BufferPacker.PackTwoFloats, the
            // second being the saturated length of a zero vector, so 0.
            _pixelColor = new Uno.Float4(new Uno.Float3(0f, 0f, 0f), BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Uno.Float3(0f, 0f, 0f)))));
            // Programs are fetched from AppBundleRegistry by index and cast to OpenGL.Program, so
            // each index must name the matching shader program.
            _diffuseShininessDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(180));
            _normalDepthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(181));
            _depthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(182));
            _emissiveDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(174));
            _defaultDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(215));
        }

        public Sky()
        {
            // Everything Draw needs is built here, so a Sky can be drawn right after construction.
            init_DrawCalls();
        }
    }
}
