using Uno;
using Uno.Geometry;
using Uno.Scenes.Designer;
using Uno;
using Uno.Collections;
using Uno.Geometry;
using Uno.Graphics;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	/// <summary>
	/// Draws the three move-axis line sets. Each uses its own program and color but the same six
	/// vertices.
	/// </summary>
	[Hide]
	public class TranslateLines
	{
		static TranslateLines instance;

		/// <summary>
		/// Created on first use and then shared by every caller.
		/// </summary>
		public static TranslateLines Instance
		{
			get { return instance ?? (instance = new TranslateLines()); }
		}

		VertexBuffer Draw_VertexPosition_45b3886a_6_0_1;

		Float3[] Draw_Positions_45b3886a_5_1_6;

		VertexBuffer Draw_VertexPosition_d118886a_7_0_1;

		VertexBuffer Draw_VertexPosition_5c7d886a_8_0_1;

		OpenGL.DrawCall _draw_45b3886a;
		OpenGL.DrawCall _draw_d118886a;
		OpenGL.DrawCall _draw_5c7d886a;

		public TranslateLines()
		{
			init_DrawCalls();
		}

		public void Draw(DrawContext dc, Float4 xyColor, Float4 xzColor, Float4 yzColor)
		{
			// GizmoInstance.Push sets this for the current transform. Outside Push/Pop it holds
			// the identity default.
			var matrix = dc.GetValue(GizmoInstance.GizmoMatrix);

			// Gizmo space goes first and the camera's view-projection second, so vertices stay in
			// gizmo units.
			var viewProjection = Matrix.Mul(matrix, dc.Camera.ViewProjection);

			_draw_45b3886a.Use();
			_draw_45b3886a.PrimitiveType = PrimitiveType.Lines;
			_draw_45b3886a.Uniform(_draw_45b3886a.Program.AttributeAndUniformLocations[1/* color */], xyColor);
			_draw_45b3886a.Uniform(_draw_45b3886a.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			_draw_45b3886a.Attrib(_draw_45b3886a.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, Draw_VertexPosition_45b3886a_6_0_1, 12, 0);
			// All three draws use this array's length because all three buffers were built from
			// it: 6 vertices, drawn as 3 line segments.
			_draw_45b3886a.DrawArrays(Draw_Positions_45b3886a_5_1_6.Length);

			_draw_d118886a.Use();
			_draw_d118886a.PrimitiveType = PrimitiveType.Lines;
			_draw_d118886a.Uniform(_draw_d118886a.Program.AttributeAndUniformLocations[1/* color */], xzColor);
			_draw_d118886a.Uniform(_draw_d118886a.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			_draw_d118886a.Attrib(_draw_d118886a.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, Draw_VertexPosition_d118886a_7_0_1, 12, 0);
			// This reuses the first set's length, so the buffers must stay the same size.
			_draw_d118886a.DrawArrays(Draw_Positions_45b3886a_5_1_6.Length);

			_draw_5c7d886a.Use();
			_draw_5c7d886a.PrimitiveType = PrimitiveType.Lines;
			_draw_5c7d886a.Uniform(_draw_5c7d886a.Program.AttributeAndUniformLocations[1/* color */], yzColor);
			_draw_5c7d886a.Uniform(_draw_5c7d886a.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			_draw_5c7d886a.Attrib(_draw_5c7d886a.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, Draw_VertexPosition_5c7d886a_8_0_1, 12, 0);
			_draw_5c7d886a.DrawArrays(Draw_Positions_45b3886a_5_1_6.Length);

		}

		void init_DrawCalls()
		{
			// Three segments. The axis runs from 0 to 1 along X. Two ticks start at 0.4 on X and
			// run to (0.4, 0.4, 0) and (0.4, 0, 0.4), marking the corner of the 0.4 plane quads.
			var _11 = new Float3 [ ] { new Float3(0F, 0F, 0F), new Float3(1F, 0F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0F, 0.4F) };
			Draw_VertexPosition_45b3886a_6_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			// This array is kept only so Draw can read its Length.
			Draw_Positions_45b3886a_5_1_6 = _11;
			// The second and third buffers hold exactly the same vertices as the first.
			Draw_VertexPosition_d118886a_7_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			Draw_VertexPosition_5c7d886a_8_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			// Draw reads locations 0, 1 and 2 of these programs as position, color and
			// viewProjection. The programs must expose them in that order.
			_draw_45b3886a = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(141));
			_draw_d118886a = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(142));
			_draw_5c7d886a = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(143));

		}

	}
	/// <summary>
	/// Draws the one plane quad named by the part passed to Draw.
	/// </summary>
	[Hide]
	public class TranslateQuads
	{
		static TranslateQuads instance;

		public static TranslateQuads Instance
		{
			get { return instance ?? (instance = new TranslateQuads()); }
		}

		Part activeAxes;
		VertexBuffer Draw_VertexPosition_4047ce60_6_0_1;

		Float3[] Draw_Positions_4047ce60_5_2_6;

		VertexBuffer Draw_VertexPosition_9da059c5_7_0_1;

		VertexBuffer Draw_VertexPosition_8596b796_8_0_1;

		OpenGL.DrawCall _draw_4047ce60;
		OpenGL.DrawCall _draw_9da059c5;
		OpenGL.DrawCall _draw_8596b796;

		public TranslateQuads()
		{
			init_DrawCalls();
		}

		public void Draw(DrawContext dc, Part drawPart)
		{
			// Used only within this call. The next Draw overwrites it.
			activeAxes = drawPart;


			var matrix = dc.GetValue( GizmoInstance.GizmoMatrix);


			var viewProjection = Matrix.Mul(matrix, dc.Camera.ViewProjection);

			// At most one branch runs. Any part other than XY, XZ or YZ draws nothing.
			if ((activeAxes == Part.XY))
			{
				this._draw_4047ce60.Use();
				// Leaves the target's alpha channel unchanged. Culling is off so the quad shows
				// from either side of the plane.
				this._draw_4047ce60.WriteAlpha = false;
				this._draw_4047ce60.CullFace = PolygonFace.None;
				this._draw_4047ce60.Uniform(this._draw_4047ce60.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._draw_4047ce60.Attrib(this._draw_4047ce60.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this.Draw_VertexPosition_4047ce60_6_0_1, 12, 0);
				this._draw_4047ce60.DrawArrays(this.Draw_Positions_4047ce60_5_2_6.Length);
			}
			if ((activeAxes == Part.XZ))
			{
				this._draw_9da059c5.Use();
				this._draw_9da059c5.WriteAlpha = false;
				this._draw_9da059c5.CullFace = PolygonFace.None;
				this._draw_9da059c5.Uniform(this._draw_9da059c5.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._draw_9da059c5.Attrib(this._draw_9da059c5.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this.Draw_VertexPosition_9da059c5_7_0_1, 12, 0);
				this._draw_9da059c5.DrawArrays(this.Draw_Positions_4047ce60_5_2_6.Length);


			}
			if ((activeAxes == Part.YZ))
			{
				this._draw_8596b796.Use();
				this._draw_8596b796.WriteAlpha = false;
				this._draw_8596b796.CullFace = PolygonFace.None;
				this._draw_8596b796.Uniform(this._draw_8596b796.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._draw_8596b796.Attrib(this._draw_8596b796.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this.Draw_VertexPosition_8596b796_8_0_1, 12, 0);
				this._draw_8596b796.DrawArrays(this.Draw_Positions_4047ce60_5_2_6.Length);
			}
		}

		void init_DrawCalls()
		{
			// Two triangles forming a 0.4 by 0.4 square in XY with one corner at the origin. It
			// matches the 0.4 ticks drawn by TranslateLines.
			var _11 = new Float3 [ ] { new Float3(0F, 0F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0F, 0.4F, 0F) };
			Draw_VertexPosition_4047ce60_6_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			Draw_Positions_4047ce60_5_2_6 = _11;
			Draw_VertexPosition_9da059c5_7_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			Draw_VertexPosition_8596b796_8_0_1 = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(_11), Usage.Immutable);
			// These programs expose only position (0) and viewProjection (1); there is no color
			// uniform.
			_draw_4047ce60 = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(144));
			_draw_9da059c5 = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(145));
			_draw_8596b796 = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(146));

		}


	}
}
