/*
 * Two singletons, created on first access, hold prebuilt GPU geometry for a translate gizmo.
 * TranslateLines draws three line sets, and TranslateQuads draws one of three plane quads. Both
 * read the GizmoMatrix that GizmoInstance places in the context and put it in front of the
 * camera's view-projection, so vertices are given in gizmo space. Each copies one six-vertex array
 * into three identical immutable buffers, one per axis, and pairs each buffer with its own program
 * from the app bundle registry. Since the buffers match, any per-axis difference comes from the
 * programs and, for lines, the colours.
 */
using Uno;
using Uno.Collections;
using Uno.Geometry;
using Uno.Graphics;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	[Hide]
	public class TranslateLines
	{
		/// <summary>
		/// Created on the first read of Instance and reused afterwards.
		/// </summary>
		static TranslateLines instance;

		public static TranslateLines Instance
		{
			get { return instance ?? (instance = new TranslateLines()); }
		}

		VertexBuffer _xVertices;

		/// <summary>
		/// Kept only for its length, the vertex count passed to every DrawArrays call.
		/// </summary>
		Float3[] _positions;

		VertexBuffer _yVertices;

		VertexBuffer _zVertices;

		OpenGL.DrawCall _xDraw;
		OpenGL.DrawCall _yDraw;
		OpenGL.DrawCall _zDraw;

		public TranslateLines()
		{
			init_DrawCalls();
		}

		/// <summary>
		/// Expects to run inside GizmoInstance.Draw, where GizmoMatrix holds the current
		/// transform's gizmo matrix.
		/// </summary>
		public void Draw(DrawContext dc, Float4 xColor, Float4 yColor, Float4 zColor)
		{
			var matrix = dc.GetValue(GizmoInstance.GizmoMatrix);

			// The gizmo matrix comes first, so gizmo-space vertices are placed and scaled before
			// the camera transform.
			var viewProjection = Matrix.Mul(matrix, dc.Camera.ViewProjection);

			_xDraw.Use();
			_xDraw.PrimitiveType = PrimitiveType.Lines;
			_xDraw.Uniform(_xDraw.Program.AttributeAndUniformLocations[1/* color */], xColor);
			_xDraw.Uniform(_xDraw.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			// The stride is 12 bytes, three 4-byte floats per Float3, starting at offset 0.
			_xDraw.Attrib(_xDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, _xVertices, 12, 0);
			// Six vertices drawn as lines make three segments.
			_xDraw.DrawArrays(_positions.Length);

			_yDraw.Use();
			_yDraw.PrimitiveType = PrimitiveType.Lines;
			_yDraw.Uniform(_yDraw.Program.AttributeAndUniformLocations[1/* color */], yColor);
			_yDraw.Uniform(_yDraw.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			_yDraw.Attrib(_yDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, _yVertices, 12, 0);
			_yDraw.DrawArrays(_positions.Length);

			_zDraw.Use();
			_zDraw.PrimitiveType = PrimitiveType.Lines;
			_zDraw.Uniform(_zDraw.Program.AttributeAndUniformLocations[1/* color */], zColor);
			_zDraw.Uniform(_zDraw.Program.AttributeAndUniformLocations[2/* viewProjection */], viewProjection);
			_zDraw.Attrib(_zDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, _zVertices, 12, 0);
			_zDraw.DrawArrays(_positions.Length);

		}

		void init_DrawCalls()
		{
			// The segments are the shaft from the origin to 1 on X, then two ticks at 0.4 rising
			// 0.4 along Y and along Z.
			var positions = new Float3 [ ] { new Float3(0F, 0F, 0F), new Float3(1F, 0F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0F, 0.4F) };
			_xVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_positions = positions;
			_yVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_zVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_xDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(141));
			_yDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(142));
			_zDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(143));

		}

	}
	[Hide]
	public class TranslateQuads
	{
		static TranslateQuads instance;

		public static TranslateQuads Instance
		{
			get { return instance ?? (instance = new TranslateQuads()); }
		}

		/// <summary>
		/// Set on each Draw and read only within that call.
		/// </summary>
		Part activeAxes;
		VertexBuffer _xyVertices;

		Float3[] _positions;

		VertexBuffer _xzVertices;

		VertexBuffer _yzVertices;

		OpenGL.DrawCall _xyDraw;
		OpenGL.DrawCall _xzDraw;
		OpenGL.DrawCall _yzDraw;

		public TranslateQuads()
		{
			init_DrawCalls();
		}

		/// <summary>
		/// Draws only the quad matching drawPart; any other value, including a single axis or None,
		/// draws nothing.
		/// </summary>
		public void Draw(DrawContext dc, Part drawPart)
		{
			activeAxes = drawPart;


			var matrix = dc.GetValue( GizmoInstance.GizmoMatrix);


			var viewProjection = Matrix.Mul(matrix, dc.Camera.ViewProjection);

			if ((activeAxes == Part.XY))
			{
				this._xyDraw.Use();
				// Alpha writes are off, and no faces are culled, so the quad shows from either
				// side of its plane.
				this._xyDraw.WriteAlpha = false;
				this._xyDraw.CullFace = PolygonFace.None;
				// In these programs location 1 is viewProjection and no colour uniform is set,
				// unlike the line programs.
				this._xyDraw.Uniform(this._xyDraw.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._xyDraw.Attrib(this._xyDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this._xyVertices, 12, 0);
				this._xyDraw.DrawArrays(this._positions.Length);
			}
			if ((activeAxes == Part.XZ))
			{
				this._xzDraw.Use();
				this._xzDraw.WriteAlpha = false;
				this._xzDraw.CullFace = PolygonFace.None;
				this._xzDraw.Uniform(this._xzDraw.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._xzDraw.Attrib(this._xzDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this._xzVertices, 12, 0);
				this._xzDraw.DrawArrays(this._positions.Length);


			}
			if ((activeAxes == Part.YZ))
			{
				this._yzDraw.Use();
				this._yzDraw.WriteAlpha = false;
				this._yzDraw.CullFace = PolygonFace.None;
				this._yzDraw.Uniform(this._yzDraw.Program.AttributeAndUniformLocations[1/* viewProjection */], viewProjection);
				this._yzDraw.Attrib(this._yzDraw.Program.AttributeAndUniformLocations[0/* VertexPosition */], VertexAttributeType.Float3, this._yzVertices, 12, 0);
				this._yzDraw.DrawArrays(this._positions.Length);
			}
		}

		void init_DrawCalls()
		{
			// Six vertices forming two triangles that together cover the square from (0,0,0) to
			// (0.4,0.4,0).
			var positions = new Float3 [ ] { new Float3(0F, 0F, 0F), new Float3(0.4F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0F, 0F, 0F), new Float3(0.4F, 0.4F, 0F), new Float3(0F, 0.4F, 0F) };
			_xyVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_positions = positions;
			_xzVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_yzVertices = new VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(positions), Usage.Immutable);
			_xyDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(144));
			_xzDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(145));
			_yzDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(146));

		}


	}
}
