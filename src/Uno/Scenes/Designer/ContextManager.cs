/*
 * Forwards pointer, draw, update, fixed-update and selection calls to DocumentProxy, each with the
 * same DrawContext reset by PrepareContext just before the call. Every public method returns
 * early, or returns an empty array, while DocumentProxy is null, which also keeps PrepareContext
 * from dereferencing it.
 */
using Uno;
using Uno.Collections;
using Uno.Platform;
using Uno.Graphics;
using Uno.Scenes;

namespace Uno.Scenes.Designer
{
	public class ContextManager
	{
		/// <summary>
		/// One context reused for every forwarded call; PrepareContext clears it first, so state
		/// from one call does not carry into the next.
		/// </summary>
		DrawContext dc;
		public DocumentProxy DocumentProxy { get; set; }
		public Entity DesignerCamera { get; set; }

		public ContextManager()
		{
			dc = new DrawContext();
		}

		public void OnPointerDown(Uno.Platform.PointerEventArgs args)
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.OnPointerDown(args, dc);
		}

		public void OnPointerMove(Uno.Platform.PointerEventArgs args)
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.OnPointerMove(args, dc);
		}

		public void OnPointerUp(Uno.Platform.PointerEventArgs args)
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.OnPointerUp(args, dc);
		}

		public void Draw()
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.Draw(dc);
			// The context is reset again so DesignerDraw starts from the same prepared state
			// instead of whatever Draw left on it.
			PrepareContext();
			DocumentProxy.DesignerDraw(dc);
		}

		public void Update()
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.Update(dc);
		}

		public void FixedUpdate()
		{
			if (DocumentProxy == null)
				return;

			PrepareContext();
			DocumentProxy.FixedUpdate(dc);
		}

		public object[] SelectSingle(Float2 point)
		{
			if (DocumentProxy == null)
				return new object[] {};

			PrepareContext();
			return DocumentProxy.SelectSingle(point, dc);
		}

		/// <summary>
		/// Precondition: DocumentProxy is non-null; every caller checks this before calling.
		/// </summary>
		void PrepareContext()
		{
			dc.Clear();

			// handelar alla onödiga null-checkar som kommer vid start.
			dc.IsDesignMode = true;
			// A camera is pushed only when both the entity and its Camera exist; otherwise the
			// context reaches the document with no camera from here.
			if (DesignerCamera != null)
				if (DesignerCamera.Camera != null)
					dc.PushCamera( DesignerCamera.Camera );

			// Runs last so the document can add to or override the settings made above.
			DocumentProxy.PrepareContext(dc);
		}
	}
}
