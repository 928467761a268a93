/*
 * A scene node that draws a transform gizmo and routes events to it. It keeps one GizmoInstance
 * per transform, so each transform keeps its own state machine across frames. Drawing and events
 * both go to the instance for ActiveTransform, which is created on first use with the subclass's
 * initial state.
 */
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	public abstract class Gizmo : Node, ITransformGizmo
	{
		protected Gizmo()
		{
			_instances = new Dictionary<Transform, GizmoInstance>();
		}

		Dictionary<Transform, GizmoInstance> _instances;

		Transform _ActiveTransform;
		public virtual Transform ActiveTransform
		{
			get { return _ActiveTransform; }
			set { _ActiveTransform = value; }
		}

		protected abstract GizmoState CreateInitialState(Transform transform);

		public override void DesignerDraw(DrawContext dc)
		{
			// Returning here also means no instance is created for the transform while gizmo
			// drawing is off.
			if (!dc.AllowDrawGizmos) return;
			GetInstance(ActiveTransform).Draw(dc);
		}

		public override bool HandleEvent(Context c)
		{
			return GetInstance(ActiveTransform).HandleEvent(c);
		}

		GizmoInstance GetInstance(Transform transform)
		{
			GizmoInstance inst;
			if (!_instances.TryGetValue(transform, out inst))
				_instances.Add(transform, inst = new GizmoInstance(transform, CreateInitialState(transform)));
			return inst;
		}
	}
}
