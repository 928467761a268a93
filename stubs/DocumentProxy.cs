// Stand-in for the designer host's document (Uno.Scenes.Designer.DocumentProxy), which is not in
// the tree: a plain document over one Scene. Pointer events go to the scene's handlers, drawing
// and updates to the scene, and SelectSingle selects what the scene's hit test reports first.
using Uno.Platform;

namespace Uno.Scenes.Designer
{
	public class DocumentProxy
	{
		readonly Scene _scene;
		object[] _selection = new object[0];

		public DocumentProxy(Scene scene)
		{
			_scene = scene;
		}

		public void OnPointerDown(PointerEventArgs args, DrawContext dc) { OnPointer(EventType.PointerDown, args, dc); }
		public void OnPointerMove(PointerEventArgs args, DrawContext dc) { OnPointer(EventType.PointerMove, args, dc); }
		public void OnPointerUp(PointerEventArgs args, DrawContext dc) { OnPointer(EventType.PointerUp, args, dc); }

		void OnPointer(EventType type, PointerEventArgs args, DrawContext dc)
		{
			dc.EventType = type;
			dc.PointCoord = args.Position;
			dc.AbsolutePointCoord = args.Position;
			_scene.HandleEvent(dc);
		}

		public void Draw(DrawContext dc) { _scene.Draw(dc); }
		public void DesignerDraw(DrawContext dc) { _scene.DesignerDraw(dc); }

		public void Update(DrawContext dc)
		{
			var update = _scene as IUpdate;
			if (update != null) update.Update();
		}

		public void FixedUpdate(DrawContext dc)
		{
			var fixedUpdate = _scene as IFixedUpdate;
			if (fixedUpdate != null) fixedUpdate.FixedUpdate();
		}

		/// <summary>
		/// Gives the context the selection, and the scene's first camera when the host pushed none.
		/// </summary>
		public void PrepareContext(DrawContext dc)
		{
			dc.Selection = _selection;
			if (dc.Camera == null)
				_scene.TraverseType<Entity>((entity, c) => { if (dc.Camera == null && entity.Camera != null) dc.PushCamera(entity.Camera); }, dc);
		}

		/// <summary>
		/// Selects the entity of the first thing the scene's hit test at point reports, or nothing.
		/// </summary>
		public object[] SelectSingle(Float2 point, DrawContext dc)
		{
			dc.EventType = EventType.HitTest;
			dc.PointCoord = point;
			dc.AbsolutePointCoord = point;
			_scene.HandleEvent(dc);
			_selection = new object[0];
			if (dc.Hits.Count > 0)
			{
				var item = dc.Hits[0].Item;
				_selection = new object[] { item is Component ? ((Component)item).Entity : item };
			}
			return _selection;
		}
	}
}
