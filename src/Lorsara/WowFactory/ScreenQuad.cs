using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// The unit quad, (0,0) to (1,1) in two triangles, that the full-screen passes draw; its
	/// positions go to the program's first attribute.
	/// </summary>
	class ScreenQuad
	{
		readonly VertexBuffer _vertices = new VertexBuffer(new [] { new Float2(0f, 0f), new Float2(1f, 0f), new Float2(1f, 1f), new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
		readonly IndexBuffer _indices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);

		public void Draw(OpenGL.DrawCall draw)
		{
			draw.Attrib(draw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _vertices, 8, 0);
			draw.Draw(6, IndexType.UShort, _indices);
		}
	}
}
