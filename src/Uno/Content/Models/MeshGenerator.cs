using Uno.Collections;

namespace Uno.Content.Models
{
    /// <summary>Builds meshes whose triangles wind counter-clockwise seen from outside.</summary>
    public static class MeshGenerator
    {
        const float Pi = (float)global::System.Math.PI;

        /// <summary>A point at polar angle from +Y and azimuth counter-clockwise about +Y seen from above.</summary>
        static Float3 Direction(float polar, float azimuth)
        {
            return new Float3(Math.Sin(polar) * Math.Cos(azimuth), Math.Cos(polar), -Math.Sin(polar) * Math.Sin(azimuth));
        }

        /// <summary>A UV sphere: slices around the Y axis, stacks from the top pole down.</summary>
        public static ModelMesh CreateSphere(Float3 center, float radius, int slices, int stacks)
        {
            var mesh = new Builder();
            for (int i = 0; i <= stacks; i++)
                for (int j = 0; j <= slices; j++)
                {
                    var normal = Direction(Pi * i / stacks, 2 * Pi * j / slices);
                    mesh.Add(center + normal * radius, normal, new Float2((float)j / slices, (float)i / stacks));
                }
            mesh.AddQuads(slices, stacks);
            return mesh.ToMesh();
        }

        /// <summary>A cube whose faces lie halfSize from the centre, each face with four vertices of its own.</summary>
        public static ModelMesh CreateCube(Float3 center, float halfSize)
        {
            var mesh = new Builder();
            foreach (var normal in new[] { new Float3(1, 0, 0), new Float3(-1, 0, 0), new Float3(0, 1, 0), new Float3(0, -1, 0), new Float3(0, 0, 1), new Float3(0, 0, -1) })
            {
                // Columns run along across and rows along down, with down x across = normal.
                var across = normal.Y != 0 ? new Float3(1, 0, 0) : new Float3(0, 1, 0);
                var down = Vector.Cross(across, normal);
                for (int i = 0; i <= 1; i++)
                    for (int j = 0; j <= 1; j++)
                        mesh.Add(center + (normal + across * (2 * j - 1) + down * (2 * i - 1)) * halfSize, normal, new Float2(j, i));
                mesh.AddQuads(1, 1);
            }
            return mesh.ToMesh();
        }

        /// <summary>
        /// A cone standing on the XZ plane with its tip at height on the Y axis: the side in rings
        /// bands from the tip down, and the base.
        /// </summary>
        public static ModelMesh CreateCone(float height, float radius, int segments, int rings)
        {
            var mesh = new Builder();
            var slant = (float)global::System.Math.Atan2(height, radius);
            for (int i = 0; i <= rings; i++)
                for (int j = 0; j <= segments; j++)
                {
                    var along = (float)i / rings;
                    var azimuth = 2 * Pi * j / segments;
                    var rim = Direction(Pi / 2, azimuth);
                    mesh.Add(rim * radius * along + new Float3(0, height * (1 - along), 0), Direction(slant, azimuth), new Float2((float)j / segments, along));
                }
            mesh.AddQuads(segments, rings);
            var down = new Float3(0, -1, 0);
            var center = mesh.Add(new Float3(0), down, new Float2(0.5f));
            for (int j = 0; j <= segments; j++)
            {
                mesh.Add(Direction(Pi / 2, 2 * Pi * j / segments) * radius, down, new Float2(0.5f));
                if (j > 0)
                    mesh.AddTriangle(center, center + j + 1, center + j);
            }
            return mesh.ToMesh();
        }

        class Builder
        {
            readonly List<Float3> _positions = new List<Float3>();
            readonly List<Float3> _normals = new List<Float3>();
            readonly List<Float2> _texCoords = new List<Float2>();
            readonly List<ushort> _indices = new List<ushort>();

            public int Add(Float3 position, Float3 normal, Float2 texCoord)
            {
                _positions.Add(position);
                _normals.Add(normal);
                _texCoords.Add(texCoord);
                return _positions.Count - 1;
            }

            /// <summary>
            /// Two triangles a quad over the last (rows + 1) x (columns + 1) vertices added, row by
            /// row, where rows run down and columns counter-clockwise seen from outside.
            /// </summary>
            public void AddQuads(int columns, int rows)
            {
                var first = _positions.Count - (columns + 1) * (rows + 1);
                for (int i = 0; i < rows; i++)
                    for (int j = 0; j < columns; j++)
                    {
                        var top = first + i * (columns + 1) + j;
                        var bottom = top + columns + 1;
                        AddTriangle(top, bottom, bottom + 1);
                        AddTriangle(top, bottom + 1, top + 1);
                    }
            }

            public void AddTriangle(int a, int b, int c)
            {
                _indices.Add((ushort)a);
                _indices.Add((ushort)b);
                _indices.Add((ushort)c);
            }

            public ModelMesh ToMesh()
            {
                return new ModelMesh(_positions.ToArray(), _normals.ToArray(), _texCoords.ToArray(), _indices.ToArray());
            }
        }
    }
}
