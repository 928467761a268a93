/*
 * Holds one transform's gizmo state and runs drawing, selection and pointer events through it.
 * Around each call it saves the context's GizmoMatrix and replaces it with this transform's gizmo
 * matrix, then restores it. Code called in between can therefore read the current gizmo matrix
 * from the context.
 */
using Uno;
using Uno.Collections;
using Uno.Geometry;
using Uno.Scenes.Designer;


namespace Uno.Scenes.Designer.Gizmos
{
	[Hide]
	public class GizmoInstance : IHandleEvent
	{
		readonly Transform _transform;
		GizmoState _state;

		public GizmoInstance(Transform transform, GizmoState initialState)
		{
			_transform = transform;
			_state = initialState;
		}

		/// <summary>
		/// Cleared before each dispatched event. A state marks the event as consumed by setting it,
		/// and HandleEvent passes that on through LeaveHandleEvent.
		/// </summary>
		public static ExtensionProperty<Context, bool> EventHandled = new ExtensionProperty<Context, bool>(false);

		public static ExtensionProperty<Context, Float4x4> GizmoMatrix = new ExtensionProperty<Context, Float4x4>(Float4x4.Identity);

		public void Draw(DrawContext c)
		{
			Push(c);
			_state.OnDraw(c);
			Pop(c);
		}

		public void Select(Context c)
		{
			Push(c);
			_state.Select(c);
			Pop(c);
		}

		public virtual bool HandleEvent(Context c)
		{
			if (c.EnterHandleEvent(this))
			{
				var eventType = c.EventType;
				// Designer events carry the underlying pointer event type in DesignerEventType.
				if (c.EventType == EventType.DesignerEvent) eventType = c.DesignerEventType;

				c.ClearValue(EventHandled);
				Push(c);

				// Each handler returns the state for the next event, so a state can hand control
				// to another state here.
				switch (eventType)
				{
					case EventType.PointerDown:
						_state = _state.OnPointerDown(c);
						break;
					case EventType.PointerMove:
						_state = _state.OnPointerMove(c);
						break;
					case EventType.PointerUp:
						_state = _state.OnPointerUp(c);
						break;
				}

				Pop(c);

				return c.LeaveHandleEvent(c.HasValue(EventHandled));
			}

			// If EnterHandleEvent refuses, the event is still reported to LeaveHandleEvent, as
			// handled.
			return c.LeaveHandleEvent(true);
		}

		/// <summary>
		/// Must be paired with Pop: the previous matrix sits on the context's stack until Pop
		/// restores it.
		/// </summary>
		void Push(Context lc)
		{
			lc.Push(lc.GetValue(GizmoMatrix));
			lc.SetValue(GizmoMatrix, Helpers.GetGizmoMatrix(lc, _transform));
		}

		void Pop(Context lc)
		{
			lc.SetValue(GizmoMatrix, (Float4x4) lc.Pop());
		}
	}
}
