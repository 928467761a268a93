using Uno.Collections;
using Uno.Geometry;
using Uno.Platform;

namespace Uno.Scenes
{
	/// <summary>
	/// What a handler is told about the event it handles, and the state that passes down the tree
	/// with it. PointCoord is the pointer in pixels from the top left, made local by elements that
	/// handle it; AbsolutePointCoord stays in window pixels.
	/// </summary>
	public class Context : Extendable
	{
		readonly List<Camera> _cameras = new List<Camera>();
		readonly List<object> _pushed = new List<object>();
		readonly List<object> _handlers = new List<object>();
		readonly List<HitTestResult> _hits = new List<HitTestResult>();
		object[] _captured;
		bool _releasing;

		public EventType EventType { get; set; }

		/// <summary>
		/// The pointer event type a DesignerEvent carries.
		/// </summary>
		public EventType DesignerEventType { get; set; }

		public Keys Key { get; set; }
		public Float2 PointCoord { get; set; }
		public Float2 AbsolutePointCoord { get; set; }
		public object[] Selection { get; set; }
		public TransformGizmoSpace TransformGizmoSpace { get; set; }
		public bool IsDesignMode { get; set; }
		public object UIElementGizmo { get; set; }
		public object ActiveUIElement { get; set; }

		public Context()
		{
			Selection = new object[0];
		}

		public Camera Camera
		{
			get { return _cameras.Count > 0 ? _cameras[_cameras.Count - 1] : null; }
		}

		public void PushCamera(Camera camera)
		{
			_cameras.Add(camera);
		}

		public void PopCamera()
		{
			_cameras.RemoveAt(_cameras.Count - 1);
		}

		public Recti Viewport
		{
			get { return Application.Viewport; }
		}

		/// <summary>
		/// The ray from the camera through the pointer, in world space.
		/// </summary>
		public Ray WorldRay
		{
			get
			{
				var size = Viewport.Size;
				var p = AbsolutePointCoord;
				var clip = new Float2(2 * p.X / size.X - 1, 1 - 2 * p.Y / size.Y);
				var inverse = Matrix.Invert(Camera.ViewProjection);
				var near = Vector.TransformCoordinate(new Float3(clip, -1), inverse);
				var far = Vector.TransformCoordinate(new Float3(clip, 1), inverse);
				return new Ray(near, Vector.Normalize(far - near));
			}
		}

		/// <summary>
		/// The pointer ray in the local space of transform.
		/// </summary>
		public Ray GetObjectRay(Transform transform)
		{
			return Ray.Transform(WorldRay, transform.InverseAbsolute);
		}

		public bool IsSelected(object item)
		{
			return global::System.Array.IndexOf(Selection, item) >= 0;
		}

		/// <summary>
		/// The handlers a hit test reported, in the order they reported.
		/// </summary>
		public List<HitTestResult> Hits
		{
			get { return _hits; }
		}

		public void Hit(object item)
		{
			_hits.Add(new HitTestResult(item));
		}

		/// <summary>
		/// A handler calls this before it looks at the event and LeaveHandleEvent after, also when
		/// refused. While a handler has captured the events, only it, the handlers it was entered
		/// through (its parents) and those entered inside it are let in.
		/// </summary>
		public bool EnterHandleEvent(object handler)
		{
			var allowed = _captured == null || _handlers.Contains(_captured[_captured.Length - 1]) || global::System.Array.IndexOf(_captured, handler) >= 0;
			_handlers.Add(handler);
			return allowed;
		}

		public bool LeaveHandleEvent(bool handled)
		{
			_handlers.RemoveAt(_handlers.Count - 1);
			if (_handlers.Count == 0 && _releasing)
			{
				_captured = null;
				_releasing = false;
			}
			return handled;
		}

		/// <summary>
		/// The handler inside which this is called gets the events until it releases them.
		/// </summary>
		public void CaptureEvents()
		{
			_captured = _handlers.ToArray();
			_releasing = false;
		}

		/// <summary>
		/// Inside a handler the capture ends when the event is done, so no other handler gets the
		/// event that ended it.
		/// </summary>
		public void ReleaseEvents()
		{
			if (_handlers.Count > 0)
				_releasing = true;
			else
				_captured = null;
		}

		/// <summary>
		/// A stack for values that handlers save and put back.
		/// </summary>
		public void Push(object value)
		{
			_pushed.Add(value);
		}

		public object Pop()
		{
			var value = _pushed[_pushed.Count - 1];
			_pushed.RemoveAt(_pushed.Count - 1);
			return value;
		}

		/// <summary>
		/// Empties the stacks, the hits and the selection and resets the design-mode state; a capture
		/// lasts until it is released.
		/// </summary>
		public virtual void Clear()
		{
			_cameras.Clear();
			_pushed.Clear();
			_handlers.Clear();
			_hits.Clear();
			Selection = new object[0];
			IsDesignMode = false;
			UIElementGizmo = null;
			ActiveUIElement = null;
		}
	}

	public class HitTestResult
	{
		public HitTestResult(object item)
		{
			Item = item;
		}

		public object Item { get; private set; }
	}

	public class CollectionChangedEventArgs
	{
	}

	/// <summary>
	/// Whether the transform gizmo turns with its object or stays aligned with the world.
	/// </summary>
	public enum TransformGizmoSpace
	{
		Local = 0,
		World = 1
	}

	public interface ITransformGizmo
	{
	}
}
