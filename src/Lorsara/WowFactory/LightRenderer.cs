/*
 * Shades non-shadowed point lights over the G-buffer by drawing a radius-1, 32 by 32 sphere mesh
 * per light with a prebuilt GL program. Each Visit binds blend, cull and depth state, then feeds
 * the light's radius, transform, color, multiplier, their product and its view-space position,
 * along with the camera matrices and NormalDepth range, and samples the DiffuseShininess and
 * NormalDepth textures. The mesh and draw call are created once in the constructor and reused for
 * every light.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content.Models;

namespace Lorsara.WowFactory
{
	public class LightRenderer : LightRendererBase, ILightVisitor
	{
		Mesh _mesh;
		OpenGL.DrawCall _draw;

		public LightRenderer(Lorsara.WowFactory.GBuffer buffer)
		: base(buffer)
		{
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			_mesh = new Mesh(MeshGenerator.CreateSphere(new Float3(0), 1f, 32, 32));
			_draw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(202));
		}

		public override void Visit(PointLight light, Context c)
		{
			// Shadow-casting point lights are not drawn by this renderer.
			if (light.CastShadow) return;
			
			// Skips lights whose summed absolute color times multiplier is below 0.00001, e.g.
			// color (1,1,1) at multiplier 0.000001 gives 0.000003.
			if ( (Vector.Sum(Vector.Abs(light.Color))*light.Multiplier) < 0.00001f) return;

			_draw.Use();
			_draw.BlendEnabled = true;
			_draw.DepthTestEnabled = false;
			// Drawing only back faces keeps the sphere lighting pixels even when the camera is
			// inside it.
			_draw.CullFace = PolygonFace.Front;
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], light.Radius);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[2], light.Transform.Absolute);

			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[3], c.Camera.ViewProjection);
			// Color and multiplier go in separately and again as their product at location 8, so
			// the program can use either.
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[4], light.Color);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[5], light.Multiplier);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[6], NormalDepth.Near);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[7], NormalDepth.Far);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[8], light.Color * light.Multiplier);
			// Carries the light's origin through its world transform and then the camera view,
			// giving the light center in view space.
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[9], Vector.TransformCoordinate(new Float3(0), Matrix.Mul(light.Transform.Absolute, c.Camera.View)));

			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[10], DiffuseShininess.Texture, SamplerState.NearestClamp);
			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[11], NormalDepth.Texture, SamplerState.NearestClamp);

			_draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], _mesh.FirstBatch.Positions.DataType, _mesh.FirstBatch.Positions.VertexBuffer, _mesh.FirstBatch.Positions.StrideInBytes, 0);
			_draw.Draw(_mesh.FirstBatch.VertexCount, _mesh.FirstBatch.Indices.DataType, _mesh.FirstBatch.Indices.IndexBuffer);
		}
	}
}
