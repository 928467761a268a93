/*
 * Base for gizmo states that track what the pointer is over. The hit result given at construction
 * is replaced on every pointer move by a new collider hit test, and the state stays the same.
 */
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Geometry;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	internal abstract class CommonHoverGizmoState : GizmoState
	{
		protected readonly Transform Transform;
		readonly GizmoCollider Collider;
		protected HitResult CurrentlyHovering;

		protected CommonHoverGizmoState(Transform transform, HitResult hit, GizmoCollider collider)
		{
			Transform = transform;
			Collider = collider;
			CurrentlyHovering = hit;
		}

		public override GizmoState OnPointerMove(Context c)
		{
			CurrentlyHovering = Collider.HitTest(c);
			return this;
		}
	}
}
