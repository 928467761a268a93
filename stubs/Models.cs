// Stand-in for the engine's model importer (Uno.Content.Models Model and ModelReader). Its binary
// format is not in the tree, so this reads a minimal format of its own, all numbers little-endian:
// an int32 count of meshes, then for each mesh an int32 count of vertices and one of indices,
// the positions (3 floats each), normals (3 floats each), texture coordinates (2 floats each)
// and the ushort indices. A blank (all-zero) slice is therefore a model with no meshes.
using System.IO;

namespace Uno.Content.Models
{
    public class Model
    {
        public Model(ModelMesh[] meshes)
        {
            Meshes = meshes;
        }

        public ModelMesh[] Meshes { get; private set; }
    }

    public static class ModelReader
    {
        public static Model LoadModel(Buffer data)
        {
            using (var reader = new BinaryReader(new MemoryStream(new BufferReader(data).ReadBytes(data.SizeInBytes))))
            {
                var meshes = new ModelMesh[reader.ReadInt32()];
                for (int m = 0; m < meshes.Length; m++)
                {
                    var vertexCount = reader.ReadInt32();
                    var indexCount = reader.ReadInt32();
                    var positions = ReadFloat3s(reader, vertexCount);
                    var normals = ReadFloat3s(reader, vertexCount);
                    var texCoords = new Float2[vertexCount];
                    for (int i = 0; i < vertexCount; i++)
                        texCoords[i] = new Float2(reader.ReadSingle(), reader.ReadSingle());
                    var indices = new ushort[indexCount];
                    for (int i = 0; i < indexCount; i++)
                        indices[i] = reader.ReadUInt16();
                    meshes[m] = new ModelMesh(positions, normals, texCoords, indices);
                }
                return new Model(meshes);
            }
        }

        static Float3[] ReadFloat3s(BinaryReader reader, int count)
        {
            var values = new Float3[count];
            for (int i = 0; i < count; i++)
                values[i] = new Float3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            return values;
        }
    }
}
