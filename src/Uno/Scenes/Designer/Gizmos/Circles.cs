/*
 * Draws three circle outlines as line strips from one shared set of 64 unit-circle points, through
 * a lazily created shared instance. The constructor builds the points, then creates six
 * write-usage vertex buffers and six draw calls bound to programs from the app bundle registry;
 * each Draw overload uses three of them. Each overload re-uploads the same points into its three
 * buffers, combines the given matrix with the camera's view and view-projection, sets uniforms by
 * location index and draws once per circle. The first overload fixes the line width at 1, and the
 * second takes a color per circle and uses its W as that circle's width. Both need dc.Camera to be
 * set.
 */
using System;
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Platform;
using OpenGL;

namespace Uno.Scenes.Designer.Gizmos
{
	[HideAttribute]
	public class Circles
	{
		/// <summary>
		/// Created on first read of Instance and reused afterwards; the public constructor still
		/// allows other instances.
		/// </summary>
		static Circles instance;
		public static Circles Instance { get { return instance ?? ( instance = new Circles() ); } }

		/// <summary>
		/// Source of every vertex upload and of the vertex count passed to every DrawArrays call.
		/// </summary>
		protected readonly Float2[] Positions;

		/// <summary>
		/// Returns count points on the unit circle, with the first and last both at (1,0) so a line
		/// strip closes. With count = 64 there are 63 segments, each 2π/63 radians. count must be
		/// at least 2, or the division or indexing fails.
		/// </summary>
		static Float2[] GenerateCircle(int count)
		{
			var positions = new Float2[count];

			positions[0] = new Float2(1,0);
			positions[positions.Length-1] = new Float2(1,0);
			var angle = (float)(2.0 * System.Math.PI) / (positions.Length-1);
			// Only the interior indices are rotated; the ends are set directly, so the last point
			// equals the first exactly instead of depending on the rounding of a full-turn
			// rotation. With count 2 the loop does not run and both points are (1,0).
			for (var i = 1; i < positions.Length-1; ++i)
				positions[i] = Vector.Rotate(new Float2(1,0), i * angle);
			return positions;
		}

		public Circles()
		{
			// The draw calls are created once here and reused by every Draw call.
			Positions = GenerateCircle(64);
			init_DrawCalls();
		}

		public void Draw(DrawContext dc, Float4x4 matrix)
		{
			// The buffers are refilled from Positions on each call, even though the points do not
			// change after construction.
			_xCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			// Both combined matrices read dc.Camera, so a context without a camera fails here.
			var viewProjection = Matrix.Mul(matrix,dc.Camera.ViewProjection);
			var viewMatrix = Matrix.Mul(matrix,dc.Camera.View);
			_yCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_zCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_xCircleDraw.Use();
			// W of (1,0,0,1) is 1, so every circle in this overload is drawn with width 1.
			_xCircleDraw.LineWidth = new Float4(1f, 0f, 0f, 1f).W;
			_xCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			// Location 1 gets the local origin transformed by viewMatrix, which is the circle's
			// center in view space.
			_xCircleDraw.Uniform(
				_xCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			_xCircleDraw.Uniform(_xCircleDraw.Program.AttributeAndUniformLocations[
				2], viewProjection);
			_xCircleDraw.Uniform(_xCircleDraw.Program.AttributeAndUniformLocations[
				3], viewMatrix);
			// Stride 8 is two 4-byte floats per Float2 vertex, starting at offset 0.
			_xCircleDraw.Attrib(
				_xCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _xCircleVertices, 8, 0);
			// 64 vertices in a line strip give 63 segments; the repeated end point closes the
			// loop.
			_xCircleDraw.DrawArrays(Positions.Length);
			// The y and z circles repeat the same steps and differ only in their own buffer and
			// draw call.
			_yCircleDraw.Use();
			_yCircleDraw.LineWidth = new Float4(0f, 1f, 0f, 1f).W;
			_yCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			_yCircleDraw.Uniform(
				_yCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			_yCircleDraw.Uniform(_yCircleDraw.Program.AttributeAndUniformLocations[
				2], viewProjection);
			_yCircleDraw.Uniform(_yCircleDraw.Program.AttributeAndUniformLocations[
				3], viewMatrix);
			_yCircleDraw.Attrib(
				_yCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _yCircleVertices, 8, 0);
			_yCircleDraw.DrawArrays(Positions.Length);
			_zCircleDraw.Use();
			_zCircleDraw.LineWidth = new Float4(0f, 0f, 1f, 1f).W;
			_zCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			_zCircleDraw.Uniform(
				_zCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			_zCircleDraw.Uniform(_zCircleDraw.Program.AttributeAndUniformLocations[
				2], viewProjection);
			_zCircleDraw.Uniform(_zCircleDraw.Program.AttributeAndUniformLocations[
				3], viewMatrix);
			_zCircleDraw.Attrib(
				_zCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _zCircleVertices, 8, 0);
			_zCircleDraw.DrawArrays(Positions.Length);
		}
		public void Draw(DrawContext dc, Float4x4 matrix, Float4 xColor, Float4 yColor, Float4 zColor)
		{
			_xColoredCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			var viewProjection = Matrix.Mul(matrix,dc.Camera.ViewProjection);
			var viewMatrix = Matrix.Mul(matrix,dc.Camera.View);
			_yColoredCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_zColoredCircleVertices.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_xColoredCircleDraw.Use();
			// Width comes from the color's alpha; for example, (1,0,0,0.5) draws a half-width
			// line.
			_xColoredCircleDraw.LineWidth = xColor.W;
			_xColoredCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			_xColoredCircleDraw.Uniform(
				_xColoredCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			// In these programs location 2 is the color, which moves view-projection to 3 and view
			// to 4; the indices must follow each program's location order.
			_xColoredCircleDraw.Uniform(
				_xColoredCircleDraw.Program.AttributeAndUniformLocations[2], xColor);
			_xColoredCircleDraw.Uniform(
				_xColoredCircleDraw.Program.AttributeAndUniformLocations[3],
				viewProjection);
			_xColoredCircleDraw.Uniform(
				_xColoredCircleDraw.Program.AttributeAndUniformLocations[4], viewMatrix);
			_xColoredCircleDraw.Attrib(
				_xColoredCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _xColoredCircleVertices, 8, 0);
			_xColoredCircleDraw.DrawArrays(Positions.Length);
			_yColoredCircleDraw.Use();
			_yColoredCircleDraw.LineWidth = yColor.W;
			_yColoredCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			_yColoredCircleDraw.Uniform(
				_yColoredCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			_yColoredCircleDraw.Uniform(
				_yColoredCircleDraw.Program.AttributeAndUniformLocations[2], yColor);
			_yColoredCircleDraw.Uniform(
				_yColoredCircleDraw.Program.AttributeAndUniformLocations[3],
				viewProjection);
			_yColoredCircleDraw.Uniform(
				_yColoredCircleDraw.Program.AttributeAndUniformLocations[4], viewMatrix);
			_yColoredCircleDraw.Attrib(
				_yColoredCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _yColoredCircleVertices, 8, 0);
			_yColoredCircleDraw.DrawArrays(Positions.Length);
			_zColoredCircleDraw.Use();
			_zColoredCircleDraw.LineWidth = zColor.W;
			_zColoredCircleDraw.PrimitiveType = PrimitiveType.LineStrip;
			_zColoredCircleDraw.Uniform(
				_zColoredCircleDraw.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix));
			_zColoredCircleDraw.Uniform(
				_zColoredCircleDraw.Program.AttributeAndUniformLocations[2], zColor);
			_zColoredCircleDraw.Uniform(
				_zColoredCircleDraw.Program.AttributeAndUniformLocations[3],
				viewProjection);
			_zColoredCircleDraw.Uniform(
				_zColoredCircleDraw.Program.AttributeAndUniformLocations[4], viewMatrix);
			_zColoredCircleDraw.Attrib(
				_zColoredCircleDraw.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, _zColoredCircleVertices, 8, 0);
			_zColoredCircleDraw.DrawArrays(Positions.Length);
		}
		/// <summary>
		/// One buffer for each draw call, filled from Positions on each Draw.
		/// </summary>
		private Uno.Graphics.VertexBuffer _xCircleVertices;
		private Uno.Graphics.VertexBuffer _yCircleVertices;
		private Uno.Graphics.VertexBuffer _zCircleVertices;
		private Uno.Graphics.VertexBuffer _xColoredCircleVertices;
		private Uno.Graphics.VertexBuffer _yColoredCircleVertices;
		private Uno.Graphics.VertexBuffer _zColoredCircleVertices;
		/// <summary>
		/// The first three are used by the plain overload and the last three by the colored one.
		/// </summary>
		private OpenGL.DrawCall _xCircleDraw;
		private OpenGL.DrawCall _yCircleDraw;
		private OpenGL.DrawCall _zCircleDraw;
		private OpenGL.DrawCall _xColoredCircleDraw;
		private OpenGL.DrawCall _yColoredCircleDraw;
		private OpenGL.DrawCall _zColoredCircleDraw;
		private void init_DrawCalls()
		{
			_xCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			_yCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			_zCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			_xColoredCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			_yColoredCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			_zColoredCircleVertices = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			// Each registry entry is cast to OpenGL.Program, so an entry of another type throws
			// here during construction.
			_xCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(125));
			_yCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(126));
			_zCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(127));
			_xColoredCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(128));
			_yColoredCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(129));
			_zColoredCircleDraw = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(130));
		}

	}
}
