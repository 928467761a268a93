/*
 * Draws environment lighting on top of the G-buffer by rasterizing a small cube mesh per light
 * with a prebuilt GL program from the app bundle. The program receives the light's radius, world
 * transform and premultiplied color, the camera matrices, the NormalDepth near/far values, and
 * samples the DiffuseShininess, NormalDepth and environment map textures. The constructor builds
 * the mesh and draw call once, and every Visit reuses them.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content.Models;

namespace Lorsara.WowFactory
{
	public class EnvironmentLightRenderer : LightRendererBase, ILightVisitor
	{
		Mesh _mesh;
		OpenGL.DrawCall _draw;

		public EnvironmentLightRenderer(Lorsara.WowFactory.GBuffer buffer)
		: base(buffer)
		{
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			_mesh = new Mesh(MeshGenerator.CreateCube(new Float3(0), 0.5f));
			_draw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(201));
		}

		public override void Visit(EnvironmentLight light, Context c)
		{
			// Lights too faint to matter are skipped: color (0.2, -0.1, 0) with multiplier 0.00002
			// gives 0.3 * 0.00002 = 0.000006, below the threshold; Abs keeps negative components
			// from cancelling positive ones.
			if ( (Vector.Sum(Vector.Abs(light.Color))*light.Multiplier) < 0.00001f) return;

			_draw.Use();
			_draw.BlendEnabled = true;
			_draw.DepthTestEnabled = false;
			// Culling front faces draws the cube's back faces, so the volume still shades pixels
			// when the camera sits inside it; depth testing is off so scene geometry does not hide
			// it.
			_draw.CullFace = PolygonFace.Front;
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], light.Radius);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[2], light.Transform.Absolute);

			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[3], c.Camera.ViewProjection);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[4], light.Color * light.Multiplier);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[5], NormalDepth.Near);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[6], NormalDepth.Far);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[7], c.Camera.Transform.Absolute);

			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[8], DiffuseShininess.Texture, SamplerState.NearestClamp);
			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[9], light.EnvironmentMap, SamplerState.LinearWrap);
			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[10], NormalDepth.Texture, SamplerState.NearestClamp);

			// Location 0 is the position attribute; locations 1 to 10 above are the uniforms and
			// samplers in the program's own order.
			_draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], _mesh.FirstBatch.Positions.DataType, _mesh.FirstBatch.Positions.VertexBuffer, _mesh.FirstBatch.Positions.StrideInBytes, 0);
			_draw.Draw(_mesh.FirstBatch.VertexCount, _mesh.FirstBatch.Indices.DataType, _mesh.FirstBatch.Indices.IndexBuffer);
		}
	}
}
