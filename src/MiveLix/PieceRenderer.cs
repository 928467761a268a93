using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Lorsara.WowFactory;

namespace MiveLix
{
	/// <summary>
	/// Base of PebblesRenderer and SpikesRenderer: draws rigid pieces, each placed inside the
	/// entity by a matrix of its own, in every pass. A piece is four vertex buffers without an
	/// index buffer (uv Float2, position Float3, normal Float3, tangent Float4 with the bitangent
	/// sign in w) drawn as triangles with the textured programs of slots 169-172, the black program of slot 174
	/// and the default-pass program the subclass names.
	/// </summary>
	public abstract class PieceRenderer : AnimatedObject
	{
		protected class Piece
		{
			public VertexBuffer TexCoords, Positions, Normals, Tangents;
			public int VertexCount;

			public Piece(int texCoords, int positions, int normals, int tangents, int vertexCount)
			{
				TexCoords = (VertexBuffer)AppBundleRegistry.Get(texCoords);
				Positions = (VertexBuffer)AppBundleRegistry.Get(positions);
				Normals = (VertexBuffer)AppBundleRegistry.Get(normals);
				Tangents = (VertexBuffer)AppBundleRegistry.Get(tangents);
				VertexCount = vertexCount;
			}
		}

		OpenGL.DrawCall _diffuseShininessDraw;
		OpenGL.DrawCall _normalDepthDraw;
		OpenGL.DrawCall _depthDraw;
		OpenGL.DrawCall _emissiveDraw;
		OpenGL.DrawCall _blackDraw;
		OpenGL.DrawCall _defaultDraw;
		// Where the default program keeps world, camera position, shininess and
		// world-view-projection: the programs of slots 173 and 214 order them differently.
		int[] _defaultLocations;

		protected PieceRenderer(int defaultProgram, int world, int cameraPosition, int shininess, int worldViewProjection)
		{
			_diffuseShininessDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(169));
			_normalDepthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(170));
			_depthDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(171));
			_emissiveDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(172));
			_blackDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(174));
			_defaultDraw = new global::OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(defaultProgram));
			_defaultLocations = new[] { world, cameraPosition, shininess, worldViewProjection };
		}

		/// <summary>
		/// Draws the piece in the current pass, placed by pieceMatrix inside the entity. Given an
		/// emissive map, the piece glows with emissiveColor times the map in the emissive pass;
		/// without one it draws black there, so that it hides the glow of what lies behind it.
		/// </summary>
		protected void DrawPiece(DrawContext dc, Piece piece, Float4x4 pieceMatrix, Float3 emissiveColor, Texture2D emissiveMap)
		{
			var world = Matrix.Mul(pieceMatrix, Transform.Absolute);
			var worldViewProjection = Matrix.Mul(world, dc.Camera.ViewProjection);
			if (dc.Pass is DiffuseShininessPass)
			{
				var draw = _diffuseShininessDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], DiffuseColor);
				draw.Uniform(locations[3], SpecularColor);
				draw.Uniform(locations[4], PackedShininess(Shininess));
				draw.Uniform(locations[5], worldViewProjection);
				draw.Sampler(locations[6], DiffuseMap);
				draw.Sampler(locations[7], SpecularMap);
				DrawArrays(draw, piece, 2);
			}
			else if (dc.Pass is NormalDepthPass)
			{
				var draw = _normalDepthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], Uno.Scenes.DefaultMaterials.Programs.Rotation(dc.Camera.View));
				draw.Uniform(locations[5], dc.Camera.ZNear);
				draw.Uniform(locations[6], dc.Camera.ZFar - dc.Camera.ZNear);
				draw.Uniform(locations[7], worldViewProjection);
				draw.Uniform(locations[8], Matrix.Mul(world, dc.Camera.View));
				draw.Uniform(locations[9], Matrix.Transpose(Matrix.Invert(world)));
				// The diffuse map's alpha cuts out the same pixels as in the other passes.
				draw.Sampler(locations[10], DiffuseMap);
				draw.Sampler(locations[11], NormalMap);
				DrawArrays(draw, piece, 4);
			}
			else if (dc.Pass is DepthPass)
			{
				var draw = _depthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], dc.Camera.ZNear);
				draw.Uniform(locations[3], dc.Camera.ZFar - dc.Camera.ZNear);
				draw.Uniform(locations[4], worldViewProjection);
				draw.Uniform(locations[5], Matrix.Mul(world, dc.Camera.View));
				draw.Sampler(locations[6], DiffuseMap);
				DrawArrays(draw, piece, 2);
			}
			else if (dc.Pass is EmissivePass)
			{
				var draw = emissiveMap != null ? _emissiveDraw : _blackDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				if (emissiveMap == null)
				{
					draw.Uniform(locations[1], worldViewProjection);
					DrawArrays(draw, piece, 1);
					return;
				}
				draw.Uniform(locations[2], emissiveColor);
				draw.Uniform(locations[3], worldViewProjection);
				draw.Sampler(locations[4], emissiveMap);
				DrawArrays(draw, piece, 2);
			}
			else if (dc.Pass is DefaultPass)
			{
				var draw = _defaultDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], DiffuseColor);
				draw.Uniform(locations[5], dc.Environment.AmbientLightColor);
				draw.Uniform(locations[6], dc.Environment.LightDirection);
				draw.Uniform(locations[7], dc.Environment.DiffuseLightColor);
				draw.Uniform(locations[8], SpecularColor);
				draw.Uniform(locations[_defaultLocations[0]], world);
				draw.Uniform(locations[_defaultLocations[1]], dc.Camera.Transform.AbsolutePosition);
				draw.Uniform(locations[_defaultLocations[2]], Shininess);
				draw.Uniform(locations[_defaultLocations[3]], worldViewProjection);
				draw.Uniform(locations[13], Matrix.Transpose(Matrix.Invert(world)));
				draw.Sampler(locations[14], DiffuseMap);
				draw.Sampler(locations[15], NormalMap);
				draw.Sampler(locations[16], SpecularMap);
				DrawArrays(draw, piece, 4);
			}
		}

		// Every program here takes position, uv, tangent and normal at locations 0-3, in that
		// order, and uses the first attributeCount of them.
		static void DrawArrays(OpenGL.DrawCall draw, Piece piece, int attributeCount)
		{
			var locations = draw.Program.AttributeAndUniformLocations;
			draw.Attrib(locations[0], VertexAttributeType.Float3, piece.Positions, 12, 0);
			if (attributeCount > 1)
				draw.Attrib(locations[1], VertexAttributeType.Float2, piece.TexCoords, 8, 0);
			if (attributeCount > 2)
			{
				draw.Attrib(locations[2], VertexAttributeType.Float4, piece.Tangents, 16, 0);
				draw.Attrib(locations[3], VertexAttributeType.Float3, piece.Normals, 12, 0);
			}
			draw.DrawArrays(piece.VertexCount);
		}

		/// <summary>
		/// Shininess 0-120 as the G-buffer programs take it: the square root of its fraction of
		/// 120, which they pack beside the specular strength (Sky.cs does the same for 22).
		/// </summary>
		internal static float PackedShininess(float shininess)
		{
			return Math.Sqrt(Math.Saturate(shininess / 120f));
		}

		/// <summary>
		/// The matrix of the keys at time: the last key at or before it, blended linearly toward
		/// the next; before the first key the first, after the last the last. Keys of one time
		/// (such as the all-zero placeholder data) give the last of them.
		/// </summary>
		internal static Float4x4 Sample(Float4x4Key[] keys, double time)
		{
			int i = 0;
			while (i + 1 < keys.Length && keys[i + 1].Time <= time)
				i++;
			if (i + 1 == keys.Length || time <= keys[i].Time)
				return keys[i].Value;
			return Lerp(keys[i].Value, keys[i + 1].Value, (float)((time - keys[i].Time) / (keys[i + 1].Time - keys[i].Time)));
		}

		internal static Float4x4 Lerp(Float4x4 a, Float4x4 b, float t)
		{
			return new Float4x4(
				Lerp(a.M11, b.M11, t), Lerp(a.M12, b.M12, t), Lerp(a.M13, b.M13, t), Lerp(a.M14, b.M14, t),
				Lerp(a.M21, b.M21, t), Lerp(a.M22, b.M22, t), Lerp(a.M23, b.M23, t), Lerp(a.M24, b.M24, t),
				Lerp(a.M31, b.M31, t), Lerp(a.M32, b.M32, t), Lerp(a.M33, b.M33, t), Lerp(a.M34, b.M34, t),
				Lerp(a.M41, b.M41, t), Lerp(a.M42, b.M42, t), Lerp(a.M43, b.M43, t), Lerp(a.M44, b.M44, t));
		}

		static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}
}
