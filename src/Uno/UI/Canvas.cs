using Uno.Scenes;

namespace Uno.UI
{
	/// <summary>
	/// Places each child at its Position, at the size it asks for.
	/// </summary>
	public class Canvas : Panel
	{
		public static ExtensionProperty<UIElement, Float2> Position = new ExtensionProperty<UIElement, Float2>(new Float2(0f));

		protected override Float2 MeasureOverride(Float2 availableSize)
		{
			for (int i = 0; HasChildren && i < Children.Count; i++)
				Children[i].Measure(availableSize);
			return availableSize;
		}

		protected override Float2 ArrangeOverride(Float2 finalSize)
		{
			for (int i = 0; HasChildren && i < Children.Count; i++)
				Children[i].Arrange(Children[i].GetValue(Position), Children[i].DesiredSize);
			return finalSize;
		}
	}
}
