/*
 * Hit-tests the pointer against translate-gizmo axis handles in gizmo space. The world ray is
 * moved into gizmo space with the inverse gizmo matrix and intersected with the XY, XZ and YZ
 * planes through the origin. Hit then decides which axis strip, if any, each intersection lies on.
 * Among the planes that produced a handle hit, the one whose normal is least aligned with the view
 * direction wins.
 */
using Uno;

using Uno.Geometry;

namespace Uno.Scenes.Designer.Gizmos
{
	[Hide]
	public class GizmoCollider
	{
		readonly Transform _transform;

		public GizmoCollider(Transform transform)
		{
			_transform = transform;
		}

		public HitResult HitTest(Context c)
		{
			var matrix = Helpers.GetGizmoMatrix(c, _transform);

			var inverseGizmoMatrix = Helpers.GetInverseGizmoMatrix(c, _transform);
			var gizmoRay = Ray.Transform(c.WorldRay, inverseGizmoMatrix);

			var camPos  =  c.Camera.Transform.AbsolutePosition;
			var gCamPos = Vector.TransformCoordinate(camPos, inverseGizmoMatrix);

			// The gizmo origin is (0,0,0) in gizmo space, so this is the unit direction from the
			// camera towards the gizmo.
			var camDir = -Vector.Normalize(gCamPos);

			Part[] parts = new[] { Part.None, Part.None, Part.None };

			float[] hits = new[] { float.MaxValue, float.MaxValue, float.MaxValue };

			// On a hit, the ray distance is replaced by how face-on the plane is to the camera;
			// planes that missed keep float.MaxValue.
			if (HitTestPlane(gizmoRay, Part.XY, out hits[0], out parts[0]))
				hits[0] = Math.Abs(Vector.Dot(camDir, new Float3(0, 0, 1)));
			if (HitTestPlane(gizmoRay, Part.XZ, out hits[1], out parts[1]))
				hits[1] = Math.Abs(Vector.Dot(camDir, new Float3(0, 1, 0)));
			if (HitTestPlane(gizmoRay, Part.YZ, out hits[2], out parts[2]))
				hits[2] = Math.Abs(Vector.Dot(camDir, new Float3(1, 0, 0)));

			var res = new HitResult(matrix, Part.None, Part.None);

			// Later branches overwrite earlier ones, so on ties YZ beats XZ and XZ beats XY. When
			// nothing is hit, all three values are float.MaxValue, and the result is Part.None
			// with plane YZ.
			if (hits[0] <= hits[1] && hits[0] <= hits[2])
				res = new HitResult(matrix, parts[0], Part.XY);
			if (hits[1] <= hits[0] && hits[1] <= hits[2])
				res = new HitResult(matrix, parts[1], Part.XZ);
			if (hits[2] <= hits[0] && hits[2] <= hits[1])
				res = new HitResult(matrix, parts[2], Part.YZ);

			return res;
		}

		bool HitTestPlane(Ray gizmoRay, Part plane, out float dist, out Part part)
		{
			part = Part.None;
			dist = float.MaxValue;

			float d;
			if (Collision.RayIntersectsPlane(gizmoRay, Helpers.GetPlane(plane), out d))
			{
				var gizmoPos = gizmoRay.Position + gizmoRay.Direction * d;
				var p = Hit(gizmoPos, plane);
				if (p != Part.None)
				{
					dist = d;
					part = p;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each handle is a strip 0.2 wide running from 0 to 1.5 along one positive axis. For
		/// example, (0.05, 1.0, 0) on XY gives Y. Near the origin both strips match and the first
		/// check wins.
		/// </summary>
		protected virtual Part Hit(Float3 gizmoPos, Part plane)
		{
			const double quadSide = 1.5;

			if (plane == Part.XY)
			{
				if (Math.Abs(gizmoPos.X) < 0.1f && gizmoPos.Y >= 0 && gizmoPos.Y < quadSide)
					return Part.Y;
				if (Math.Abs(gizmoPos.Y) < 0.1f && gizmoPos.X >= 0 && gizmoPos.X < quadSide)
					return Part.X;
			}
			if (plane == Part.YZ)
			{
				if (Math.Abs(gizmoPos.Y) < 0.1f && gizmoPos.Z >= 0 && gizmoPos.Z < quadSide)
					return Part.Z;
				if (Math.Abs(gizmoPos.Z) < 0.1f && gizmoPos.Y >= 0 && gizmoPos.Y < quadSide)
					return Part.Y;
			}
			if (plane == Part.XZ)
			{
				if (Math.Abs(gizmoPos.X) < 0.1f && gizmoPos.Z >= 0 && gizmoPos.Z < quadSide)
					return Part.Z;
				if (Math.Abs(gizmoPos.Z) < 0.1f && gizmoPos.X >= 0 && gizmoPos.X < quadSide)
					return Part.X;
			}

			return Part.None;
		}
	}
}
