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
			Indices = new IndexStream(new IndexBuffer(indices.ToBuffer(), Usage.Immutable));
			VertexCount = indices.Length;
		}

		public VertexStream Positions { get; private set; }

		/// <summary>
		/// Null when the model has no normals.
		/// </summary>
		public VertexStream Normals { get; private set; }

		public IndexStream Indices { get; private set; }

		/// <summary>
		/// The number of indices, which is what Draw takes: the batch draws as indexed triangles.
		/// </summary>
		public int VertexCount { get; private set; }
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
	public class MeshRenderer : Component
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
	}

	/// <summary>
	/// How a mesh is drawn; see Uno.Scenes.DefaultMaterials.
	/// </summary>
	public class Material
	{
	}
}
