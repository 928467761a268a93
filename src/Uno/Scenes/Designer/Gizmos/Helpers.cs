/*
 * Shared gizmo math: the gizmo matrix and its inverse, axis planes, drag offsets along an axis,
 * screen projection and per-axis masking. The gizmo matrix first scales by a factor that grows
 * with the gizmo's view depth. It then applies either the transform's full absolute matrix with
 * its scale cancelled (local space) or only its absolute position (otherwise).
 */
using System;

using Uno;
using Uno.Collections;
using Uno.Geometry;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	public static class Helpers
	{
		public static Float4x4 GetGizmoMatrix(Context ctx, Transform transform)
		{
			var isLocalSpace = ctx.TransformGizmoSpace == TransformGizmoSpace.Local;
			return Matrix.Mul(GetGizmoScaleMatrix(ctx, transform), isLocalSpace
				? Matrix.Mul(GetUndoScaleMatrix(transform), transform.Absolute)
				: Matrix.Translation(transform.AbsolutePosition));
		}

		/// <summary>
		/// Applies the steps of GetGizmoMatrix inverted and in reverse order, so the two must
		/// change together.
		/// </summary>
		public static Float4x4 GetInverseGizmoMatrix(Context ctx, Transform transform)
		{
			return Matrix.Mul(ctx.TransformGizmoSpace == TransformGizmoSpace.Local
				? Matrix.Mul(transform.InverseAbsolute, GetInverseUndoScaleMatrix(transform))
				: Matrix.Translation(-transform.AbsolutePosition), GetInverseGizmoScaleMatrix(ctx, transform));
		}

		public static Float4x4 GetGizmoScaleMatrix(Context ctx, Transform transform)
		{
			return Matrix.Scaling(GetGizmoScale(ctx, transform));
		}

		public static Float4x4 GetInverseGizmoScaleMatrix(Context ctx, Transform transform)
		{
			return Matrix.Scaling(1f / GetGizmoScale(ctx, transform));
		}

		/// <summary>
		/// Takes the transform's origin into view space and uses its negated depth. For example, a
		/// view-space Z of -20 gives scale 2. At zero depth the inverse scale divides by zero.
		/// </summary>
		public static float GetGizmoScale(Context ctx, Transform transform)
		{
			var gizmoPosInViewSpace = Vector.Transform(
					Vector.Transform(new Float4(0, 0, 0, 1), transform.Absolute)
				  , ctx.Camera.View);

			return -gizmoPosInViewSpace.Z * 0.1f;
		}

		/// <summary>
		/// Scales by the decomposed absolute scale, undoing GetUndoScaleMatrix.
		/// </summary>
		public static Float4x4 GetInverseUndoScaleMatrix(Transform transform)
		{
			Float3 trans;
			Float4 rot;
			Float3 scale;
			Matrix.Decompose(transform.Absolute, out scale, out rot, out trans);

			return Matrix.Scaling(scale);
		}

		/// <summary>
		/// Scales by the reciprocal of each absolute scale component. For example, scale (2, 4, 1)
		/// gives (0.5, 0.25, 1); a zero component gives an infinite factor.
		/// </summary>
		public static Float4x4 GetUndoScaleMatrix(Transform transform)
		{
			Float3 trans;
			Float4 rot;
			Float3 scale;
			Matrix.Decompose(transform.Absolute, out scale, out rot, out trans);

			return Matrix.Scaling(new Float3(1 / scale.X, 1 / scale.Y, 1 / scale.Z));
		}

		/// <summary>
		/// The first cross product is perpendicular to both the axis and the camera direction. The
		/// second gives a normal perpendicular to the axis, so the plane contains the axis and is
		/// turned towards the camera. Looking straight along the axis makes both products zero.
		/// </summary>
		public static Plane FindPlaneAlongAxisFacingCamera(Context lc, Float3 origo, Float3 axis)
		{
			var camDir = Vector.Normalize(lc.Camera.Transform.AbsolutePosition - origo);
			var p = Vector.Cross(axis, camDir);
			var n = Vector.Cross(axis, p);
			return new Plane(origo, n);
		}

		/// <summary>
		/// Projects the vector from wPos to the ray's hit point onto wAxis. If the ray misses the
		/// plane, it returns false with a zero offset.
		/// </summary>
		public static bool FindOffsetOnAxis(Float3 wPos, Ray absCurrentRay, Float3 wAxis, Plane wAxisPlane, out Float3 offset)
		{
			float d;
			if (Collision.RayIntersectsPlane(absCurrentRay, wAxisPlane, out d))
			{
				var p = absCurrentRay.Position + absCurrentRay.Direction * d;
				offset = Vector.Project(p - wPos, wAxis);
				return true;
			}
			else
			{
				offset = new Float3(0f);
				return false;
			}
		}

		/// <summary>
		/// Checks ancestors only, starting at the parent, by reference equality. An empty selection
		/// returns false.
		/// </summary>
		public static bool IsDescendantOfOtherIn(Entity ent, object[] selection)
		{
			var parent = ent.Parent;
			while (parent != null)
			{
				foreach (var obj in selection)
				{
					if (parent == obj)
						return true;
				}

				parent = parent.Parent;
			}

			return false;
		}

		/// <summary>
		/// The plane passes through the origin, with its normal along the axis that the pair leaves
		/// out. Any part other than XY, XZ or YZ throws.
		/// </summary>
		public static Plane GetPlane(Part plane)
		{
			var n = new Float3(0, 0, 0);
			if (plane == Part.XZ)
				n = new Float3(0, 1, 0);
			else if (plane == Part.YZ)
				n = new Float3(1, 0, 0);
			else if (plane == Part.XY)
				n = new Float3(0, 0, 1);
			else
				throw new InvalidOperationException("No plane was hit");

			return new Plane(new Float3(0, 0, 0), n);
		}

		/// <summary>
		/// Same plane choice, with the normal and origin carried through absolute; TransformNormal
		/// leaves out translation.
		/// </summary>
		public static Plane GetPlane(Part plane, Float4x4 absolute)
		{
			var n = new Float3(0, 0, 0);
			if (plane == Part.XZ)
				n = new Float3(0, 1, 0);
			else if (plane == Part.YZ)
				n = new Float3(1, 0, 0);
			else if (plane == Part.XY)
				n = new Float3(0, 0, 1);
			else
				throw new InvalidOperationException("No plane was hit");

			var norm = Vector.TransformNormal(n, absolute);
			var pos = Vector.TransformCoordinate(new Float3(0, 0, 0), absolute);

			return new Plane(new Float3(pos.X, pos.Y, pos.Z), new Float3(norm.X, norm.Y, norm.Z));
		}

		/// <summary>
		/// Y is negated. Example: projected (0, 0), the centre, in an 800x600 viewport gives
		/// (400, -300).
		/// </summary>
		public static Float2 ToScreenSpace(Context lc, Float3 pos)
		{
			var projected = Vector.TransformCoordinate(pos, lc.Camera.ViewProjection);
			var proj = new Float2(projected.X, projected.Y);
			// Maps x from -1..1 to 0..width and y from -1..1 to 0..-height.
			return new Float2((proj.X + 1f) * (0.5f) * lc.Viewport.Size.X, ((proj.Y + 1f) * -(0.5f) * lc.Viewport.Size.Y));
		}

		/// <summary>
		/// Keeps only the components whose axis flag is set in part. For example, (3, 4, 5) with
		/// Part.X gives (3, 0, 0).
		/// </summary>
		public static Float3 Mask(Float3 localPos, Part part)
		{
			if ((part & Part.X) != Part.X) localPos.X = 0;
			if ((part & Part.Y) != Part.Y) localPos.Y = 0;
			if ((part & Part.Z) != Part.Z) localPos.Z = 0;

			return localPos;
		}

		/// <summary>
		/// Moves the position through InverseLocal, masks it, then maps it back through Local.
		/// </summary>
		public static Float3 MaskAbsolute(Float3 worldPos, Part part, Transform transform)
		{
			var localPos = Vector.TransformCoordinate(worldPos, transform.InverseLocal);

			return Vector.TransformCoordinate(Mask(localPos, part), transform.Local);
		}

		/// <summary>
		/// Packs the part's components into the leading slots. For example, YZ on (1, 2, 3) gives
		/// (2, 3, 0) and Y gives (2, 0, 0). Unlisted parts give zero.
		/// </summary>
		public static Float3 GetPartComponents(Float3 gizmoPos, Part part)
		{
			switch (part)
			{
				case Part.XZ:
					return new Float3(new Float2(gizmoPos.X, gizmoPos.Z), 0f);
				case Part.YZ:
					return new Float3(new Float2(gizmoPos.Y, gizmoPos.Z), 0f);
				case Part.XY:
					return new Float3(new Float2(gizmoPos.X, gizmoPos.Y), 0f);
				case Part.X:
					return new Float3(gizmoPos.X, 0, 0);
				case Part.Y:
					return new Float3(gizmoPos.Y, 0, 0);
				case Part.Z:
					return new Float3(gizmoPos.Z, 0, 0);
				case Part.XYZ:
					return gizmoPos;
			}

			return new Float3(0, 0, 0);
		}
	}
}
