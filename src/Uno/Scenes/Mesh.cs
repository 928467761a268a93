using Uno.Compiler.Internal;
using Uno.Content.Models;
using Uno.Graphics;

namespace Uno.Scenes
{
	/// <summary>
	/// A model mesh uploaded to the GPU as one batch.
	/// </summary>
	public class Mesh
	{
		public Mesh(ModelMesh mesh)
		{
			FirstBatch = new MeshBatch(mesh);
		}

		public MeshBatch FirstBatch { get; private set; }
	}

	public class MeshBatch
	{
		internal MeshBatch(ModelMesh mesh)
		{
			var indices = (ushort[])mesh.Indices.Data;
			Positions = VertexStream.Create((Float3[])mesh.Positions.Data);
			Normals = VertexStream.Create(mesh.Normals.Data as Float3[]);
			var texCoords = (Float2[])mesh.TexCoords.Data;
			TexCoords = VertexStream.Create(texCoords);
			Tangents = VertexStream.Create(ComputeTangents((Float3[])mesh.Positions.Data, mesh.Normals.Data as Float3[], texCoords, indices));
			Indices = new IndexStream(new IndexBuffer(indices.ToBuffer(), Usage.Immutable));
			VertexCount = indices.Length;
		}

		public VertexStream Positions { get; private set; }

		/// <summary>
		/// Null when the model has no normals.
		/// </summary>
		public VertexStream Normals { get; private set; }

		public VertexStream TexCoords { get; private set; }

		/// <summary>
		/// Float4 tangents for normal maps, null without normals: xyz runs along the texture's u
		/// and is made perpendicular to the normal, and w (1 or -1) is the side on which v runs,
		/// so that cross(xyz, normal) * w points along v, as the programs rebuild the bitangent.
		/// The model format has no tangents, so they come from positions and texture coordinates.
		/// </summary>
		public VertexStream Tangents { get; private set; }

		public IndexStream Indices { get; private set; }

		/// <summary>
		/// The number of indices, which is what Draw takes: the batch draws as indexed triangles.
		/// </summary>
		public int VertexCount { get; private set; }

		static Float4[] ComputeTangents(Float3[] positions, Float3[] normals, Float2[] texCoords, ushort[] indices)
		{
			if (normals == null)
				return null;
			var us = new Float3[positions.Length];
			var vs = new Float3[positions.Length];
			for (int i = 0; i < indices.Length; i += 3)
			{
				int a = indices[i], b = indices[i + 1], c = indices[i + 2];
				var e1 = positions[b] - positions[a];
				var e2 = positions[c] - positions[a];
				var t1 = texCoords[b] - texCoords[a];
				var t2 = texCoords[c] - texCoords[a];
				// The directions in which u and v grow over the triangle; a triangle whose texture
				// coordinates span no area has none.
				var det = t1.X * t2.Y - t2.X * t1.Y;
				if (det == 0)
					continue;
				var u = (e1 * t2.Y - e2 * t1.Y) / det;
				var v = (e2 * t1.X - e1 * t2.X) / det;
				us[a] += u; us[b] += u; us[c] += u;
				vs[a] += v; vs[b] += v; vs[c] += v;
			}
			var tangents = new Float4[positions.Length];
			for (int i = 0; i < positions.Length; i++)
			{
				var n = normals[i];
				var t = Vector.Normalize(us[i] - n * Vector.Dot(n, us[i]));
				tangents[i] = new Float4(t, Vector.Dot(Vector.Cross(t, n), vs[i]) < 0 ? -1 : 1);
			}
			return tangents;
		}
	}

	/// <summary>
	/// One vertex attribute, tightly packed in its own buffer.
	/// </summary>
	public class VertexStream
	{
		public VertexAttributeType DataType { get; private set; }
		public VertexBuffer VertexBuffer { get; private set; }
		public int StrideInBytes { get; private set; }

		internal static VertexStream Create(Float3[] data)
		{
			if (data == null)
				return null;
			return new VertexStream { DataType = VertexAttributeType.Float3, VertexBuffer = new VertexBuffer(data.ToBuffer(), Usage.Immutable), StrideInBytes = 12 };
		}

		internal static VertexStream Create(Float2[] data)
		{
			return new VertexStream { DataType = VertexAttributeType.Float2, VertexBuffer = new VertexBuffer(data.ToBuffer(), Usage.Immutable), StrideInBytes = 8 };
		}

		internal static VertexStream Create(Float4[] data)
		{
			if (data == null)
				return null;
			return new VertexStream { DataType = VertexAttributeType.Float4, VertexBuffer = new VertexBuffer(data.ToBuffer(), Usage.Immutable), StrideInBytes = 16 };
		}
	}

	public class IndexStream
	{
		internal IndexStream(IndexBuffer buffer)
		{
			IndexBuffer = buffer;
		}

		public IndexType DataType { get { return IndexType.UShort; } }
		public IndexBuffer IndexBuffer { get; private set; }
	}

	/// <summary>
	/// Shows a mesh with a material at its entity's transform. MeshBatchingEngine is the key under
	/// which a draw context may carry the engine's batching renderer.
	/// </summary>
	public class MeshRenderer : Component, IDraw
	{
		public static readonly ExtensionProperty<DrawContext, Batching.MeshBatchingEngine> MeshBatchingEngine =
			new ExtensionProperty<DrawContext, Batching.MeshBatchingEngine>(null);

		public Mesh Mesh { get; set; }
		public Material Material { get; set; }
		public bool Pickable { get; set; }
		public bool NeverCull { get; set; }

		public MeshRenderer()
		{
			Pickable = true;
		}

		public void Draw(DrawContext dc)
		{
			if (Mesh != null && Material != null)
				Material.Draw(dc, Mesh, Transform.Absolute);
		}
	}

	/// <summary>
	/// How a mesh is drawn; see Uno.Scenes.DefaultMaterials.
	/// </summary>
	public abstract class Material
	{
		/// <summary>
		/// Draws the mesh in the draw context's pass, world being its transform.
		/// </summary>
		public abstract void Draw(DrawContext dc, Mesh mesh, Float4x4 world);
	}
}
