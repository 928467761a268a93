/*
 * Base of a gizmo's state machine. Drawing and selection do nothing by default. Each pointer
 * handler returns the state to use next, by default the same state.
 */
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Geometry;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	public abstract class GizmoState
	{
		public virtual void OnDraw(DrawContext c)
		{
		}

		public virtual void Select(Context c)
		{
		}

		public virtual GizmoState OnPointerDown(Context lc)
		{
			return this;
		}

		public virtual GizmoState OnPointerMove(Context lc)
		{
			return this;
		}

		public virtual GizmoState OnPointerUp(Context lc)
		{
			return this;
		}
	}
}
