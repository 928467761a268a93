/*
 * Lets a UI element draw a designer gizmo at a given origin.
 */
namespace Uno.UI
{
	public interface IUIElementGizmo
	{
		void DesignerDraw(Uno.Scenes.DrawContext dc, Float2 origin);
	}	
}
