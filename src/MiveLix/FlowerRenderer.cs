/*
 * Draws one skinned mesh in whichever render pass is current. Each OnDraw first samples every bone
 * matrix from the chosen clip at AnimationTime into the shared _bones array. It then picks the
 * draw call for the pass, sets uniforms by position in the program's location list, and hands the
 * call to DrawMesh, which binds the vertex buffers and draws. All clips, buffers and programs are
 * loaded from AppBundleRegistry once, in the constructor.
 */
using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Lorsara.WowFactory;

namespace MiveLix
{
	/// <summary>
	/// The flower: one mesh skinned to 15 bones (slots 102-107, 19974 vertices drawn as triangles
	/// without an index buffer) and two clips of 15 bone key arrays (slots 87-101 and 108-122).
	/// AnimationIndex picks the clip, AnimationTime is seconds along it. It glows with
	/// EmissiveColor times EmissiveMap (the diffuse map when no emissive map is set).
	/// </summary>
	public class FlowerRenderer : AnimatedObject
	{
		public Float3 EmissiveColor { get; set; }
		public Texture2D EmissiveMap { get; set; }

		const int VertexCount = 19974;
		Float4x4Key[][][] _clips;
		Float4x4[] _bones = new Float4x4[15];
		VertexBuffer _boneIndices;
		VertexBuffer _texCoords;
		VertexBuffer _positions;
		VertexBuffer _boneWeights;
		VertexBuffer _normals;
		VertexBuffer _tangents;
		OpenGL.DrawCall _diffuseShininessDraw;
		OpenGL.DrawCall _normalDepthDraw;
		OpenGL.DrawCall _depthDraw;
		OpenGL.DrawCall _emissiveDraw;
		OpenGL.DrawCall _defaultDraw;

		public override void OnDraw(DrawContext dc)
		{
			// The bones' matrices take the mesh from its bind pose to the pose at AnimationTime.
			var clip = _clips[(int)Math.Clamp(AnimationIndex, 0, _clips.Length - 1)];
			for (int i = 0; i < _bones.Length; i++)
				_bones[i] = PieceRenderer.Sample(clip[i], AnimationTime);
			var world = Transform.Absolute;
			var worldViewProjection = Matrix.Mul(world, dc.Camera.ViewProjection);
			// Each pass has its own program and uniform layout. Passes with a tangent frame put
			// their first uniform at location index 6, the others at 4, after the attributes
			// DrawMesh binds. A pass of any other type draws nothing.
			if (dc.Pass is DiffuseShininessPass)
			{
				var draw = _diffuseShininessDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], DiffuseColor);
				draw.Uniform(locations[5], SpecularColor);
				// Shininess is packed by PieceRenderer.PackedShininess here but sent raw in the
				// default pass.
				draw.Uniform(locations[6], PieceRenderer.PackedShininess(Shininess));
				draw.Uniform(locations[7], _bones);
				draw.Uniform(locations[8], worldViewProjection);
				draw.Sampler(locations[9], DiffuseMap);
				draw.Sampler(locations[10], SpecularMap);
				DrawMesh(draw, false);
			}
			else if (dc.Pass is NormalDepthPass)
			{
				var draw = _normalDepthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[6], Uno.Scenes.DefaultMaterials.Programs.Rotation(dc.Camera.View));
				draw.Uniform(locations[7], dc.Camera.ZNear);
				// The far plane is sent as the distance ZFar - ZNear, as in the depth pass.
				draw.Uniform(locations[8], dc.Camera.ZFar - dc.Camera.ZNear);
				draw.Uniform(locations[9], _bones);
				draw.Uniform(locations[10], worldViewProjection);
				draw.Uniform(locations[11], Matrix.Mul(world, dc.Camera.View));
				// The inverse transpose of the world matrix keeps normals perpendicular to
				// surfaces when the world matrix scales unevenly.
				draw.Uniform(locations[12], Matrix.Transpose(Matrix.Invert(world)));
				draw.Sampler(locations[13], DiffuseMap);
				draw.Sampler(locations[14], NormalMap);
				DrawMesh(draw, true);
			}
			else if (dc.Pass is DepthPass)
			{
				var draw = _depthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], dc.Camera.ZNear);
				draw.Uniform(locations[5], dc.Camera.ZFar - dc.Camera.ZNear);
				draw.Uniform(locations[6], _bones);
				draw.Uniform(locations[7], worldViewProjection);
				draw.Uniform(locations[8], Matrix.Mul(world, dc.Camera.View));
				draw.Sampler(locations[9], DiffuseMap);
				DrawMesh(draw, false);
			}
			else if (dc.Pass is EmissivePass)
			{
				var draw = _emissiveDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], EmissiveColor);
				draw.Uniform(locations[5], _bones);
				draw.Uniform(locations[6], worldViewProjection);
				draw.Sampler(locations[7], EmissiveMap ?? DiffuseMap);
				DrawMesh(draw, false);
			}
			else if (dc.Pass is DefaultPass)
			{
				var draw = _defaultDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[6], DiffuseColor);
				draw.Uniform(locations[7], dc.Environment.AmbientLightColor);
				draw.Uniform(locations[8], dc.Environment.LightDirection);
				draw.Uniform(locations[9], dc.Environment.DiffuseLightColor);
				draw.Uniform(locations[10], SpecularColor);
				draw.Uniform(locations[11], dc.Camera.Transform.AbsolutePosition);
				draw.Uniform(locations[12], Shininess);
				draw.Uniform(locations[13], _bones);
				draw.Uniform(locations[14], worldViewProjection);
				draw.Uniform(locations[15], world);
				draw.Uniform(locations[16], Matrix.Transpose(Matrix.Invert(world)));
				draw.Sampler(locations[17], DiffuseMap);
				draw.Sampler(locations[18], NormalMap);
				draw.Sampler(locations[19], SpecularMap);
				DrawMesh(draw, true);
			}
		}

		// Every program here takes position, bone indices, bone weights and uv at locations 0-3,
		// and those with a tangent frame tangent and normal at 4 and 5.
		void DrawMesh(OpenGL.DrawCall draw, bool tangentFrame)
		{
			var locations = draw.Program.AttributeAndUniformLocations;
			// Each attribute lives in its own buffer, so every offset is 0 and every stride is
			// that attribute's size per vertex.
			draw.Attrib(locations[0], VertexAttributeType.Float3, _positions, 12, 0);
			draw.Attrib(locations[1], VertexAttributeType.UByte4, _boneIndices, 4, 0);
			// Normalized bytes reach the shader as 0 to 1, so a stored weight of 255 becomes 1.0
			// and 128 about 0.5.
			draw.Attrib(locations[2], VertexAttributeType.UByte4Normalized, _boneWeights, 4, 0);
			draw.Attrib(locations[3], VertexAttributeType.Float2, _texCoords, 8, 0);
			if (tangentFrame)
			{
				draw.Attrib(locations[4], VertexAttributeType.Float4, _tangents, 16, 0);
				draw.Attrib(locations[5], VertexAttributeType.Float3, _normals, 12, 0);
			}
			// With no index buffer, each run of three vertices makes one triangle: 19974 vertices
			// give 6658 triangles.
			draw.DrawArrays(VertexCount);
		}

		/// <summary>
		/// Reads the 15 consecutive slots from firstSlot as one clip's bone key arrays; the cast
		/// throws if a slot holds another type.
		/// </summary>
		static Float4x4Key[][] Clip(int firstSlot)
		{
			var bones = new Float4x4Key[15][];
			for (int i = 0; i < bones.Length; i++)
				bones[i] = (Float4x4Key[])AppBundleRegistry.Get(firstSlot + i);
			return bones;
		}

		void init_DrawCalls()
		{
			// Index 0 is the clip starting at slot 87 and index 1 the one at 108, which is how
			// AnimationIndex chooses between them.
			_clips = new[] { Clip(87), Clip(108) };
			// Per vertex: 4 bytes of bone indices, 8 of uv, 12 of position, 4 bytes of bone
			// weights, 12 of normal, 16 of tangent (the sizes of slots 102-107 over 19974).
			_boneIndices = (VertexBuffer)AppBundleRegistry.Get(102);
			_texCoords = (VertexBuffer)AppBundleRegistry.Get(103);
			_positions = (VertexBuffer)AppBundleRegistry.Get(104);
			_boneWeights = (VertexBuffer)AppBundleRegistry.Get(105);
			_normals = (VertexBuffer)AppBundleRegistry.Get(106);
			_tangents = (VertexBuffer)AppBundleRegistry.Get(107);
			// Each pass gets its own draw call over a program from slots 209 to 213, and the
			// branch in OnDraw that uses it must follow that program's location order.
			_diffuseShininessDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(209));
			_normalDepthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(210));
			_depthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(211));
			_emissiveDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(212));
			_defaultDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(213));
		}

		public FlowerRenderer()
		{
			// Everything OnDraw reads, apart from the public properties, is loaded here, so the
			// renderer has it before its first draw.
			init_DrawCalls();
		}
	}
}
