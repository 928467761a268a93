using System;
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Platform;
using OpenGL;

namespace Uno.Scenes.Designer.Gizmos
{
	/// <summary>
	/// Draws three line-strip circles as a rotation handle, either in fixed colours or in
	/// caller-chosen ones.
	/// </summary>
	[HideAttribute]
	public class Circles
	{
		static Circles instance;
		/// <summary>
		/// Lazily created shared instance; the check has no locking.
		/// </summary>
		public static Circles Instance { get { return instance ?? ( instance = new Circles() ); } }

		protected readonly Float2[] Positions;

		/// <summary>
		/// Returns c points on the unit circle, with the first and last both at (1,0) so a line
		/// strip closes. With c = 64 there are 63 segments, each 2π/63 radians. c must be at least
		/// 2, or the division or indexing fails.
		/// </summary>
		static Float2[] GenerateCircle(int c)
		{
			var positions = new Float2[c];

			positions[0] = new Float2(1,0);
			positions[positions.Length-1] = new Float2(1,0);
			var angle = (float)(2.0 * System.Math.PI) / (positions.Length-1);
			for (var i = 1; i < positions.Length-1; ++i)
				positions[i] = Vector.Rotate(new Float2(1,0), i * angle);
			return positions;
		}

		public Circles()
		{
			// The 64 points are shared by all three circles; only the shader programs differ.
			Positions = GenerateCircle(64);
			init_DrawCalls();
		}

		/// <summary>
		/// dc.Camera must be set, since its view and view-projection are read without a null check.
		/// The matrix is applied before the camera, so it places the circles in the world.
		/// </summary>
		public void Draw(DrawContext dc, Float4x4 matrix)
		{
			// Every buffer is refilled from Positions on each call, so changing Positions only
			// needs one edit.
			Draw_pos_1ae3b060_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			var viewProjection_980ad7f2 = Matrix.Mul(matrix,dc.Camera.ViewProjection);
			var viewMatrix_980ad7f1 = Matrix.Mul(matrix,dc.Camera.View);
			Draw_pos_1ae3b05f_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			Draw_pos_1ae3b05e_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_draw_1ae3b060.Use();
			// The W component is used as the line width, so every fixed-colour circle is drawn one
			// unit wide.
			_draw_1ae3b060.LineWidth = new Float4(1f, 0f, 0f, 1f).W;
			_draw_1ae3b060.PrimitiveType = PrimitiveType.LineStrip;
			// Uniform and attribute slots are addressed by index into the program's location
			// table. The order must match the program loaded for this draw call.
			_draw_1ae3b060.Uniform(
				_draw_1ae3b060.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			_draw_1ae3b060.Uniform(_draw_1ae3b060.Program.AttributeAndUniformLocations[
				2], viewProjection_980ad7f2);
			_draw_1ae3b060.Uniform(_draw_1ae3b060.Program.AttributeAndUniformLocations[
				3], viewMatrix_980ad7f1);
			// Each vertex is one Float2, giving an 8-byte stride with offset 0.
			_draw_1ae3b060.Attrib(
				_draw_1ae3b060.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_1ae3b060_4_7_0, 8, 0);
			// The vertex count follows Positions, so the strip includes the repeated closing
			// point.
			_draw_1ae3b060.DrawArrays(Positions.Length);
			_draw_1ae3b05f.Use();
			_draw_1ae3b05f.LineWidth = new Float4(0f, 1f, 0f, 1f).W;
			_draw_1ae3b05f.PrimitiveType = PrimitiveType.LineStrip;
			_draw_1ae3b05f.Uniform(
				_draw_1ae3b05f.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			_draw_1ae3b05f.Uniform(_draw_1ae3b05f.Program.AttributeAndUniformLocations[
				2], viewProjection_980ad7f2);
			_draw_1ae3b05f.Uniform(_draw_1ae3b05f.Program.AttributeAndUniformLocations[
				3], viewMatrix_980ad7f1);
			_draw_1ae3b05f.Attrib(
				_draw_1ae3b05f.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_1ae3b05f_4_7_0, 8, 0);
			_draw_1ae3b05f.DrawArrays(Positions.Length);
			_draw_1ae3b05e.Use();
			_draw_1ae3b05e.LineWidth = new Float4(0f, 0f, 1f, 1f).W;
			_draw_1ae3b05e.PrimitiveType = PrimitiveType.LineStrip;
			_draw_1ae3b05e.Uniform(
				_draw_1ae3b05e.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			_draw_1ae3b05e.Uniform(_draw_1ae3b05e.Program.AttributeAndUniformLocations[
				2], viewProjection_980ad7f2);
			_draw_1ae3b05e.Uniform(_draw_1ae3b05e.Program.AttributeAndUniformLocations[
				3], viewMatrix_980ad7f1);
			_draw_1ae3b05e.Attrib(
				_draw_1ae3b05e.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_1ae3b05e_4_7_0, 8, 0);
			_draw_1ae3b05e.DrawArrays(Positions.Length);
		}
		/// <summary>
		/// Each colour's W component is also taken as that circle's line width, so a colour with W
		/// of zero gives zero-width lines.
		/// </summary>
		public void Draw(DrawContext dc, Float4x4 matrix, Float4 xyColor, Float4 xzColor, Float4 yzColor)
		{
			Draw_pos_e833fb43_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			var viewProjection_980ad7f2 = Matrix.Mul(matrix,dc.Camera.ViewProjection);
			var viewMatrix_980ad7f1 = Matrix.Mul(matrix,dc.Camera.View);
			Draw_pos_e834fb43_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			Draw_pos_e831fb43_4_7_0.Update(Uno.Compiler.Internal.BufferConverters.ToBuffer(Positions));
			_draw_e833fb43.Use();
			_draw_e833fb43.LineWidth = xyColor.W;
			_draw_e833fb43.PrimitiveType = PrimitiveType.LineStrip;
			_draw_e833fb43.Uniform(
				_draw_e833fb43.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			// In these programs slot 2 holds the colour, which moves view-projection and view to
			// slots 3 and 4.
			_draw_e833fb43.Uniform(
				_draw_e833fb43.Program.AttributeAndUniformLocations[2], xyColor);
			_draw_e833fb43.Uniform(
				_draw_e833fb43.Program.AttributeAndUniformLocations[3],
				viewProjection_980ad7f2);
			_draw_e833fb43.Uniform(
				_draw_e833fb43.Program.AttributeAndUniformLocations[4], viewMatrix_980ad7f1);
			_draw_e833fb43.Attrib(
				_draw_e833fb43.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_e833fb43_4_7_0, 8, 0);
			_draw_e833fb43.DrawArrays(Positions.Length);
			_draw_e834fb43.Use();
			_draw_e834fb43.LineWidth = xzColor.W;
			_draw_e834fb43.PrimitiveType = PrimitiveType.LineStrip;
			_draw_e834fb43.Uniform(
				_draw_e834fb43.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			_draw_e834fb43.Uniform(
				_draw_e834fb43.Program.AttributeAndUniformLocations[2], xzColor);
			_draw_e834fb43.Uniform(
				_draw_e834fb43.Program.AttributeAndUniformLocations[3],
				viewProjection_980ad7f2);
			_draw_e834fb43.Uniform(
				_draw_e834fb43.Program.AttributeAndUniformLocations[4], viewMatrix_980ad7f1);
			_draw_e834fb43.Attrib(
				_draw_e834fb43.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_e834fb43_4_7_0, 8, 0);
			_draw_e834fb43.DrawArrays(Positions.Length);
			_draw_e831fb43.Use();
			_draw_e831fb43.LineWidth = yzColor.W;
			_draw_e831fb43.PrimitiveType = PrimitiveType.LineStrip;
			_draw_e831fb43.Uniform(
				_draw_e831fb43.Program.AttributeAndUniformLocations[1],
				Vector.TransformCoordinate(new Float3(0f,0f,0f), viewMatrix_980ad7f1));
			_draw_e831fb43.Uniform(
				_draw_e831fb43.Program.AttributeAndUniformLocations[2], yzColor);
			_draw_e831fb43.Uniform(
				_draw_e831fb43.Program.AttributeAndUniformLocations[3],
				viewProjection_980ad7f2);
			_draw_e831fb43.Uniform(
				_draw_e831fb43.Program.AttributeAndUniformLocations[4], viewMatrix_980ad7f1);
			_draw_e831fb43.Attrib(
				_draw_e831fb43.Program.AttributeAndUniformLocations[0],
				VertexAttributeType.Float2, Draw_pos_e831fb43_4_7_0, 8, 0);
			_draw_e831fb43.DrawArrays(Positions.Length);
		}
		private Uno.Graphics.VertexBuffer Draw_pos_1ae3b060_4_7_0;
		private Uno.Graphics.VertexBuffer Draw_pos_1ae3b05f_4_7_0;
		private Uno.Graphics.VertexBuffer Draw_pos_1ae3b05e_4_7_0;
		private Uno.Graphics.VertexBuffer Draw_pos_e833fb43_4_7_0;
		private Uno.Graphics.VertexBuffer Draw_pos_e834fb43_4_7_0;
		private Uno.Graphics.VertexBuffer Draw_pos_e831fb43_4_7_0;
		private OpenGL.DrawCall _draw_1ae3b060;
		private OpenGL.DrawCall _draw_1ae3b05f;
		private OpenGL.DrawCall _draw_1ae3b05e;
		private OpenGL.DrawCall _draw_e833fb43;
		private OpenGL.DrawCall _draw_e834fb43;
		private OpenGL.DrawCall _draw_e831fb43;
		private void init_DrawCalls()
		{
			Draw_pos_1ae3b060_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			Draw_pos_1ae3b05f_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			Draw_pos_1ae3b05e_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			Draw_pos_e833fb43_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			Draw_pos_e834fb43_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			Draw_pos_e831fb43_4_7_0 = new Uno.Graphics.VertexBuffer(global::Uno.Graphics.Usage.Write);
			// Programs are fetched by fixed registry index and cast directly. The instance can
			// only be built once that registry entry holds an OpenGL program.
			_draw_1ae3b060 = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(125));
			_draw_1ae3b05f = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(126));
			_draw_1ae3b05e = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(127));
			_draw_e833fb43 = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(128));
			_draw_e834fb43 = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(129));
			_draw_e831fb43 = new OpenGL.DrawCall((OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(130));
		}

	}
}
