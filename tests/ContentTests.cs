/*
 * Checks that model loading and the mesh generator produce sensible geometry.
 */
using Uno;
using Uno.Content.Models;
using Xunit;
using Buffer = Uno.Buffer;

public class ContentTests
{
    [Fact]
    public void ZeroSliceIsAModelWithNoMeshes()
    {
        var blob = new Buffer(new ByteArrayBufferHandle(new byte[64]));
        // Thirty-two zero bytes taken from offset 16 read as a model that holds no meshes.
        Assert.Empty(ModelReader.LoadModel(blob.CreateReadOnlySubBuffer(16, 32)).Meshes);
    }

    /// Each triangle, counter-clockwise, faces away from a point inside the solid.
    static void AssertOutward(ModelMesh mesh, Float3 inside)
    {
        var positions = (Float3[])mesh.Positions.Data;
        var indices = (ushort[])mesh.Indices.Data;
        Assert.NotEmpty(indices);
        for (int i = 0; i < indices.Length; i += 3)
        {
            Float3 a = positions[indices[i]], b = positions[indices[i + 1]], c = positions[indices[i + 2]];
            // The cross product of the two edges follows the right-hand rule, so it points out of
            // a counter-clockwise face.
            var face = Vector.Cross(b - a, c - a);
            // Triangles with near-zero area have no reliable facing and are skipped.
            if (Vector.Length(face) > 1e-6f)
                Assert.True(Vector.Dot(face, (a + b + c) / 3 - inside) > 0, "triangle " + i / 3 + " faces inward");
        }
    }

    [Fact]
    public void GeneratedMeshesFaceOutward()
    {
        var center = new Float3(1, 2, 3);
        var sphere = MeshGenerator.CreateSphere(center, 2, 8, 6);
        var positions = (Float3[])sphere.Positions.Data;
        var normals = (Float3[])sphere.Normals.Data;
        // Each vertex normal of the sphere must also point away from its center.
        for (int i = 0; i < positions.Length; i++)
            Assert.True(Vector.Dot(normals[i], positions[i] - center) > 0, "normal " + i + " points inward");
        AssertOutward(sphere, center);
        AssertOutward(MeshGenerator.CreateCube(center, 0.5f), center);
        // The cone is checked against a point inside itself rather than against the sphere's
        // center.
        AssertOutward(MeshGenerator.CreateCone(0.65f, 0.1f, 8, 1), new Float3(0, 0.1f, 0));
    }
}
