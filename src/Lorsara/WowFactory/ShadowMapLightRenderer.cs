/*
 * Renders shadowed spot lights in two steps per light. It first points a shared camera along the
 * light, locks a square framebuffer and draws the scene into it through the supplied callback with
 * DepthPass active. It then draws a cube whose corners span the light camera's clip volume,
 * feeding the light and camera matrices, frustum corners and depth bias, and sampling the G-buffer
 * together with the new depth map. Each framebuffer is locked and released within a single Visit,
 * while the camera, buffers and draw call persist across calls.
 */
using System;
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content.Models;

namespace Lorsara.WowFactory
{
	public class ShadowMapLightRenderer : LightRendererBase, ILightVisitor
	{
		/// <summary>
		/// Supplied by the owner and invoked with the pass, render target and camera already
		/// pushed, so it must draw through the given context.
		/// </summary>
		readonly Action<DrawContext> _drawScene;

		DepthPass _depthPass;
		Camera _cam;

		IndexBuffer _cornerIndexBuffer;
		VertexBuffer _cornerVertexBuffer;
		ushort[] _cornerIndices;
		OpenGL.DrawCall _draw;

		public float RandomizeFactor { get; set; }

		public ShadowMapLightRenderer(Lorsara.WowFactory.GBuffer buffer, Action<DrawContext> drawScene)
		: base(buffer)
		{
			_depthPass = new DepthPass();
			// Visit overwrites this camera's position, rotation, field of view, far plane and
			// aspect for every light, so only the remaining constructor settings persist.
			_cam = new Camera(45f, 1f, 10f, 800f);

			_drawScene = drawScene;
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			// Twelve triangles, two per cube face, indexing the eight corners listed below: 36
			// indices in all.
			var indices = new ushort[]
			{
				0, 1, 2,
				2, 3, 0,
				1, 5, 6,
				6, 2, 1,
				4, 7, 6,
				6, 5, 4,
				0, 3, 7,
				7, 4, 0,
				5, 1, 0,
				0, 4, 5,
				2, 6, 7,
				7, 3, 2
			};
			_cornerIndexBuffer = new IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(indices), Usage.Immutable);
			// Corners span -1..1 on each axis, the normalized device cube that
			// _cam.InverseProjection maps back into the light's frustum.
			_cornerVertexBuffer = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new [] {
				new Float3(-1, -1, -1),
				new Float3(1, -1, -1),
				new Float3(1, 1, -1),
				new Float3(-1, 1, -1),
				new Float3(-1, -1, 1),
				new Float3(1, -1, 1),
				new Float3(1, 1, 1),
				new Float3(-1, 1, 1)
			}), Usage.Immutable);
			// Kept for its length, which sets the index count at draw time.
			_cornerIndices = indices;
			_draw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(200));
		}

		public override void Visit(SpotLight light, Context cc)
		{
			// Visit relies on cc being a DrawContext; the cast comes before the early returns, so
			// skipped lights never use it.
			var c = cc as DrawContext;
			if (!light.CastShadow) return;

			if ( (Vector.Sum(Vector.Abs(light.Color))*light.Multiplier) < 0.00001f) return;

			_cam.Transform.AbsolutePosition = light.Transform.AbsolutePosition;
			_cam.Transform.AbsoluteRotationQuaternion = light.Transform.AbsoluteRotationQuaternion;
			_cam.AutoAspect = false;
			// The light's cone extent becomes the camera's field of view and its range becomes the
			// far plane; aspect 1 matches the square shadow map.
			_cam.FovDegrees = light.Extent;
			_cam.ZFar = light.Range;
			_cam.Aspect = 1;

			int res = light.ShadowMapResolution;
			// Side length comes from the light, so each light can use its own shadow resolution.
			Framebuffer fb = c.LockFramebuffer(res, res, Format.RGBA8888, true);

			// RGBA 0 is a special case in DepthMap.ps: Each light sums the two moments (depth_1*depth_1 + depth_2*depth_2) regardless of alpha value.
			fb.Clear(new Float4(0, 0, 0, 0), 1.0f);
			
			//Fill depth map
			c.PushPass(_depthPass);
			// Pushed in pass, target, camera order and popped in reverse, so the caller's state is
			// restored exactly.
			c.PushRenderTarget(fb);
			c.PushCamera(_cam);
			_drawScene(c);
			// Flushes queued draws while the depth map is still the target and DepthPass is still
			// active.
			c.Flush();
			c.PopCamera();
			c.PopRenderTarget();
			c.PopPass();
			
			// Setup corners for shadow render.
			var corners = new FrustumCorners(_cam.InverseProjection);

			_draw.Use();
			_draw.BlendEnabled = true;
			_draw.DepthTestEnabled = false;
			_draw.CullFace = PolygonFace.Front;
			// Lets the program turn the unit cube's corners into the light's frustum in light view
			// space.
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], _cam.InverseProjection);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[2], light.Transform.Absolute);

			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[3], c.Camera.ViewProjection);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[4], light.Color);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[5], light.Multiplier);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[6], NormalDepth.Near);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[7], NormalDepth.Far);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[8], light.Color * light.Multiplier);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[9], c.Camera.Transform.Absolute);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[10], _cam.ViewProjection);
			// Near and far frustum corners derived from the same inverse projection.
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[11], corners.NearCorners);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[12], corners.FarCorners);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[13], _cam.View);
			// Depth bias is read from the light itself.
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[14], light.ShadowMapDepthBias);
			_draw.Uniform(_draw.Program.AttributeAndUniformLocations[15], Vector.TransformCoordinate(new Float3(0), Matrix.Mul(light.Transform.Absolute, c.Camera.View)));

			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[16], DiffuseShininess.Texture, SamplerState.NearestClamp);
			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[17], NormalDepth.Texture, SamplerState.NearestClamp);
			// The depth map rendered above, read with nearest filtering.
			_draw.Sampler(_draw.Program.AttributeAndUniformLocations[18], fb.ColorBuffer0, SamplerState.NearestClamp);

			// Stride 12 bytes is one Float3 of three 4-byte floats.
			_draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float3, _cornerVertexBuffer, 12, 0);
			_draw.Draw(_cornerIndices.Length, IndexType.UShort, _cornerIndexBuffer);

			// Released only after the draw that samples it has been issued.
			c.ReleaseFramebuffer(fb);
		}
	}
}
