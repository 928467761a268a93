using Uno.Scenes;

namespace Uno.UI
{
	/// <summary>
	/// A parent whose children are drawn inside it and get its events, each in its own
	/// coordinates. How the children are laid out is up to the panel that derives from this.
	/// </summary>
	public class Panel : ParentElement
	{
		NodeCollection<UIElement> _children;

		public NodeCollection<UIElement> Children
		{
			get { return _children ?? (_children = new NodeCollection<UIElement>(this)); }
		}

		public bool HasChildren
		{
			get { return _children != null && _children.Count > 0; }
		}

		public override void DrawCacheable(DrawContext dc, Float2 origin, bool caching)
		{
			for (int i = 0; HasChildren && i < Children.Count; i++)
				Children[i].Draw(dc, origin, caching);
		}

		public override void DesignerDraw(DrawContext dc, Float2 origin)
		{
			base.DesignerDraw(dc, origin);
			for (int i = 0; HasChildren && i < Children.Count; i++)
				Children[i].DesignerDraw(dc, origin + ActualPosition);
		}

		/// <summary>
		/// The panel gets the event, then every child; it is handled if any of them did. A child
		/// that captures the pointer does so inside the panel, so the capture stays the child's.
		/// </summary>
		protected override bool OnHandleEvent(Context c)
		{
			bool handled = base.OnHandleEvent(c);
			for (int i = 0; HasChildren && i < Children.Count; i++)
				handled |= Children[i].HandleEvent(c);
			return handled;
		}
	}
}
