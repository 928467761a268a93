/*
 * Scene materials that draw the first batch of a mesh, using a different registered GL program for
 * each render pass chosen by the type of dc.Pass; a pass that matches no branch draws nothing.
 * Each instance builds its DrawCall fields once from program slots. Each draw then calls Use(),
 * sets uniforms and samplers by index into AttributeAndUniformLocations, binds the vertex streams,
 * and draws. Those indices list the program's attributes first and its uniforms after, so they
 * must match the program held in that slot. Programs holds the helpers the branches share.
 */
using Lorsara.WowFactory;
using Uno.Graphics;
using Uno.IO;
using Uno.Platform;

namespace Uno.Scenes.DefaultMaterials
{
	/// <summary>
	/// A lit material with diffuse, normal and specular maps, all three needed. The diffuse map's
	/// alpha below 0.4 cuts holes.
	/// </summary>
	public class DefaultMaterial : Material
	{
		/// <summary>
		/// The draw calls are made together with the material, so each material instance owns its
		/// own set.
		/// </summary>
		readonly OpenGL.DrawCall _diffuseShininessDraw = Programs.DrawCall(169);
		readonly OpenGL.DrawCall _normalDepthDraw = Programs.DrawCall(170);
		readonly OpenGL.DrawCall _depthDraw = Programs.DrawCall(171);
		readonly OpenGL.DrawCall _emissiveDraw = Programs.DrawCall(174);
		readonly OpenGL.DrawCall _defaultDraw = Programs.DrawCall(173);

		public DefaultMaterial()
		{
			// Diffuse and specular start white and shininess starts at 22; the three maps have no
			// default.
			DiffuseColor = new Float3(1);
			SpecularColor = new Float3(1);
			Shininess = 22;
		}

		public Float3 DiffuseColor { get; set; }
		public Float3 SpecularColor { get; set; }

		/// <summary>
		/// The specular exponent; the G-buffer holds it up to 120.
		/// </summary>
		public float Shininess { get; set; }

		public Texture2D DiffuseMap { get; set; }
		public Texture2D NormalMap { get; set; }
		public Texture2D SpecularMap { get; set; }

		public override void Draw(DrawContext dc, Mesh mesh, Float4x4 world)
		{
			var batch = mesh.FirstBatch;
			var camera = dc.Camera;
			if (dc.Pass is DiffuseShininessPass)
			{
				var draw = _diffuseShininessDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], DiffuseColor);
				// The shininess sent next is divided by 120 and square-rooted: the default 22
				// gives sqrt(0.183), about 0.428, and 120 gives 1, the most the value can hold.
				draw.Uniform(locations[3], SpecularColor);
				// The program packs this with the specular intensity into alpha, as Sky does.
				draw.Uniform(locations[4], Math.Sqrt(Shininess / 120));
				// World first, then view-projection, as the row order of Matrix.Mul requires.
				draw.Uniform(locations[5], Matrix.Mul(world, camera.ViewProjection));
				draw.Sampler(locations[6], DiffuseMap);
				draw.Sampler(locations[7], SpecularMap);
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Attrib(draw, locations[1], batch.TexCoords);
				// Positions and texture coordinates only, because this pass needs no normals or
				// tangents.
				Programs.Draw(draw, batch);
			}
			else if (dc.Pass is NormalDepthPass)
			{
				var draw = _normalDepthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[4], Programs.Rotation(camera.View));
				// The near plane and the depth range, far minus near, are sent instead of the far
				// plane itself.
				draw.Uniform(locations[5], camera.ZNear);
				draw.Uniform(locations[6], camera.ZFar - camera.ZNear);
				draw.Uniform(locations[7], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[8], Matrix.Mul(world, camera.View));
				// The inverse transpose of world keeps normals perpendicular to surfaces under
				// non-uniform scale; a singular world gives non-finite values.
				draw.Uniform(locations[9], Matrix.Transpose(Matrix.Invert(world)));
				draw.Sampler(locations[10], DiffuseMap);
				draw.Sampler(locations[11], NormalMap);
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Attrib(draw, locations[1], batch.TexCoords);
				Programs.Attrib(draw, locations[2], batch.Tangents);
				Programs.Attrib(draw, locations[3], batch.Normals);
				Programs.Draw(draw, batch);
			}
			else if (dc.Pass is DepthPass)
			{
				var draw = _depthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], camera.ZNear);
				draw.Uniform(locations[3], camera.ZFar - camera.ZNear);
				draw.Uniform(locations[4], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[5], Matrix.Mul(world, camera.View));
				// DiffuseMap is the only texture bound here, since its alpha decides where the
				// holes are.
				draw.Sampler(locations[6], DiffuseMap);
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Attrib(draw, locations[1], batch.TexCoords);
				Programs.Draw(draw, batch);
			}
			else if (dc.Pass is EmissivePass)
			{
				// The mesh is drawn black here; ColoredMaterial uses the same slot for this pass.
				Programs.DrawBlack(_emissiveDraw, batch, Matrix.Mul(world, camera.ViewProjection));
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
				draw.Uniform(locations[9], world);
				draw.Uniform(locations[10], camera.Transform.AbsolutePosition);
				// Shininess goes in unchanged here; only the G-buffer path divides it by 120.
				draw.Uniform(locations[11], Shininess);
				draw.Uniform(locations[12], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[13], Matrix.Transpose(Matrix.Invert(world)));
				draw.Sampler(locations[14], DiffuseMap);
				draw.Sampler(locations[15], NormalMap);
				draw.Sampler(locations[16], SpecularMap);
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Attrib(draw, locations[1], batch.TexCoords);
				Programs.Attrib(draw, locations[2], batch.Tangents);
				Programs.Attrib(draw, locations[3], batch.Normals);
				Programs.Draw(draw, batch);
			}
		}
	}

	/// <summary>
	/// A lit material of one colour, with a white highlight of shininess 22.
	/// </summary>
	public class ColoredMaterial : Material
	{
		/// <summary>
		/// Slot 187 also serves the glow of EmissiveMaterial, which draws through DrawColor in the
		/// same way.
		/// </summary>
		readonly OpenGL.DrawCall _diffuseShininessDraw = Programs.DrawCall(187);
		readonly OpenGL.DrawCall _normalDepthDraw = Programs.DrawCall(181);
		readonly OpenGL.DrawCall _depthDraw = Programs.DrawCall(182);
		readonly OpenGL.DrawCall _emissiveDraw = Programs.DrawCall(174);
		readonly OpenGL.DrawCall _defaultDraw = Programs.DrawCall(188);

		public Float3 DiffuseColor { get; set; }

		public override void Draw(DrawContext dc, Mesh mesh, Float4x4 world)
		{
			var batch = mesh.FirstBatch;
			var camera = dc.Camera;
			if (dc.Pass is DiffuseShininessPass)
			{
				// Shininess 22 and the saturated length of the white specular colour, 1, packed
				// as Sky packs its own.
				var shininess = BufferPacker.PackTwoFloats(Math.Sqrt(22f / 120), Math.Saturate(Vector.Length(new Float3(1))));
				// The packed value rides in the alpha of the colour, and its first part matches
				// the default shininess of 22 that DefaultMaterial uses.
				Programs.DrawColor(_diffuseShininessDraw, batch, Matrix.Mul(world, camera.ViewProjection), new Float4(DiffuseColor, shininess));
			}
			else if (dc.Pass is NormalDepthPass)
			{
				var draw = _normalDepthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], Programs.Rotation(camera.View));
				draw.Uniform(locations[3], camera.ZNear);
				draw.Uniform(locations[4], camera.ZFar - camera.ZNear);
				draw.Uniform(locations[5], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[6], Matrix.Mul(world, camera.View));
				draw.Uniform(locations[7], Matrix.Transpose(Matrix.Invert(world)));
				Programs.Attrib(draw, locations[0], batch.Positions);
				// This program takes normals but no tangents or texture coordinates, so location 1
				// is the normal stream.
				Programs.Attrib(draw, locations[1], batch.Normals);
				Programs.Draw(draw, batch);
			}
			else if (dc.Pass is DepthPass)
			{
				var draw = _depthDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[1], camera.ZNear);
				draw.Uniform(locations[2], camera.ZFar - camera.ZNear);
				draw.Uniform(locations[3], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[4], Matrix.Mul(world, camera.View));
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Draw(draw, batch);
			}
			else if (dc.Pass is EmissivePass)
			{
				Programs.DrawBlack(_emissiveDraw, batch, Matrix.Mul(world, camera.ViewProjection));
			}
			else if (dc.Pass is DefaultPass)
			{
				var draw = _defaultDraw;
				var locations = draw.Program.AttributeAndUniformLocations;
				draw.Use();
				draw.Uniform(locations[2], dc.Environment.LightDirection);
				draw.Uniform(locations[3], DiffuseColor);
				draw.Uniform(locations[4], dc.Environment.DiffuseLightColor);
				// Ambient light is multiplied by DiffuseColor here on the CPU, whereas
				// DefaultMaterial sends the two separately.
				draw.Uniform(locations[5], DiffuseColor * dc.Environment.AmbientLightColor);
				draw.Uniform(locations[6], camera.Transform.AbsolutePosition);
				draw.Uniform(locations[7], Matrix.Mul(world, camera.ViewProjection));
				draw.Uniform(locations[8], world);
				draw.Uniform(locations[9], Matrix.Transpose(Matrix.Invert(world)));
				Programs.Attrib(draw, locations[0], batch.Positions);
				Programs.Attrib(draw, locations[1], batch.Normals);
				Programs.Draw(draw, batch);
			}
		}
	}

	/// <summary>
	/// A coloured material that also glows in its EmissiveColor.
	/// </summary>
	public class EmissiveMaterial : ColoredMaterial
	{
		/// <summary>
		/// A second draw call on slot 187, separate from the one the base class owns.
		/// </summary>
		readonly OpenGL.DrawCall _glowDraw = Programs.DrawCall(187);

		public Float3 EmissiveColor { get; set; }

		public override void Draw(DrawContext dc, Mesh mesh, Float4x4 world)
		{
			// Only the emissive pass changes: the glow colour at alpha 1 replaces the base class's
			// black, and every other pass draws as ColoredMaterial.
			if (dc.Pass is EmissivePass)
				Programs.DrawColor(_glowDraw, mesh.FirstBatch, Matrix.Mul(world, dc.Camera.ViewProjection), new Float4(EmissiveColor, 1));
			else
				base.Draw(dc, mesh, world);
		}
	}

	/// <summary>
	/// The registered programs the materials draw with, and what their draws share.
	/// </summary>
	static class Programs
	{
		public static OpenGL.DrawCall DrawCall(int slot)
		{
			// The cast throws InvalidCastException if the slot holds anything other than an
			// OpenGL.Program.
			return new OpenGL.DrawCall((OpenGL.Program)AppBundleRegistry.Get(slot));
		}

		public static void Attrib(OpenGL.DrawCall draw, int location, VertexStream stream)
		{
			// Offset 0: each stream starts at the beginning of its vertex buffer and steps by its
			// own stride.
			draw.Attrib(location, stream.DataType, stream.VertexBuffer, stream.StrideInBytes, 0);
		}

		public static void Draw(OpenGL.DrawCall draw, MeshBatch batch)
		{
			// Draws indexed, with batch.VertexCount as the count and the batch's own index type.
			draw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
		}

		/// <summary>
		/// The upper 3x3 of a matrix, which turns normals without moving them.
		/// </summary>
		public static Float3x3 Rotation(Float4x4 m)
		{
			// The first three rows are copied unchanged; the fourth row and column, where
			// translation sits, are dropped.
			return new Float3x3(new Float3(m.M11, m.M12, m.M13), new Float3(m.M21, m.M22, m.M23), new Float3(m.M31, m.M32, m.M33));
		}

		/// <summary>
		/// Program 187: position a, colour b, world-view-projection c.
		/// </summary>
		public static void DrawColor(OpenGL.DrawCall draw, MeshBatch batch, Float4x4 worldViewProjection, Float4 color)
		{
			var locations = draw.Program.AttributeAndUniformLocations;
			draw.Use();
			// The colour is sent whole, alpha included, so callers can pack extra data into w.
			draw.Uniform(locations[1], color);
			draw.Uniform(locations[2], worldViewProjection);
			Attrib(draw, locations[0], batch.Positions);
			Draw(draw, batch);
		}

		/// <summary>
		/// Program 174: position a, world-view-projection b; draws black.
		/// </summary>
		public static void DrawBlack(OpenGL.DrawCall draw, MeshBatch batch, Float4x4 worldViewProjection)
		{
			var locations = draw.Program.AttributeAndUniformLocations;
			draw.Use();
			// Program 174 has no colour uniform; the black comes from the program itself.
			draw.Uniform(locations[1], worldViewProjection);
			Attrib(draw, locations[0], batch.Positions);
			Draw(draw, batch);
		}
	}
}
