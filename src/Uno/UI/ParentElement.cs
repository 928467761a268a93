namespace Uno.UI
{
	/// <summary>
	/// An element with children: a change of an extension property on a child (its Dock, its
	/// Canvas.Position) lays this element out again.
	/// </summary>
	public class ParentElement : UIElement
	{
		public virtual void OnExtensionPropertyChanged(UIElement child, object property)
		{
			InvalidateLayout();
			InvalidateVisual();
		}
	}
}
