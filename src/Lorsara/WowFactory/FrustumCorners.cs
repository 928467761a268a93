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
			var topLeft = Vector.TransformCoordinate(new Float3(-1, 1, z), inverseProjection);
			var topRight = Vector.TransformCoordinate(new Float3(1, 1, z), inverseProjection);
			var bottomLeft = Vector.TransformCoordinate(new Float3(-1, -1, z), inverseProjection);
			var bottomRight = Vector.TransformCoordinate(new Float3(1, -1, z), inverseProjection);
			return new Float4x4(topLeft.X, topLeft.Y, topLeft.Z, 1, topRight.X, topRight.Y, topRight.Z, 1, bottomLeft.X, bottomLeft.Y, bottomLeft.Z, 1, bottomRight.X, bottomRight.Y, bottomRight.Z, 1);
		}
	}
}
