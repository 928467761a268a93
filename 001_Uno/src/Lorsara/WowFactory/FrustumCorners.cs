using Uno;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// The view-space corners of a camera's near and far planes, one corner a row: row 0 is the
	/// top left, 1 the top right, 2 the bottom left and 3 the bottom right, so a screen uv runs
	/// from row 2 (0,0) to row 1 (1,1).
	/// </summary>
	public class FrustumCorners
	{
		public Float4x4 NearCorners { get; private set; }
		public Float4x4 FarCorners { get; private set; }

		public FrustumCorners(Float4x4 inverseProjection)
		{
			NearCorners = Corners(inverseProjection, -1);
			FarCorners = Corners(inverseProjection, 1);
		}

		static Float4x4 Corners(Float4x4 inverseProjection, float z)
		{
			var a = Vector.TransformCoordinate(new Float3(-1, 1, z), inverseProjection);
			var b = Vector.TransformCoordinate(new Float3(1, 1, z), inverseProjection);
			var c = Vector.TransformCoordinate(new Float3(-1, -1, z), inverseProjection);
			var d = Vector.TransformCoordinate(new Float3(1, -1, z), inverseProjection);
			return new Float4x4(a.X, a.Y, a.Z, 1, b.X, b.Y, b.Z, 1, c.X, c.Y, c.Z, 1, d.X, d.Y, d.Z, 1);
		}
	}
}
