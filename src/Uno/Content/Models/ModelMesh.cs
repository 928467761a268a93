namespace Uno.Content.Models
{
    /// <summary>One vertex attribute or the indices of a mesh: Float3[], Float2[] or ushort[].</summary>
    public sealed class ModelMeshData
    {
        public ModelMeshData(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }

    /// <summary>An indexed triangle mesh, counter-clockwise seen from outside.</summary>
    public sealed class ModelMesh
    {
        public ModelMesh(Float3[] positions, Float3[] normals, Float2[] texCoords, ushort[] indices)
        {
            Positions = new ModelMeshData(positions);
            Normals = new ModelMeshData(normals);
            TexCoords = new ModelMeshData(texCoords);
            Indices = new ModelMeshData(indices);
        }

        public ModelMeshData Positions { get; private set; }
        public ModelMeshData Normals { get; private set; }
        public ModelMeshData TexCoords { get; private set; }
        public ModelMeshData Indices { get; private set; }
    }
}
