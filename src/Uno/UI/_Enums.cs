/*
 * Layout enums: fit modes, dock sides, horizontal and vertical alignment, and orientation.
 */
namespace Uno.UI
{
	public enum FitMode
	{
		Auto,
		Vertical,
		Horizontal,
		ActualSize,
		Stretch
	}

	public enum Dock
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right,
	}

	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom
	}

	public enum Orientation
	{
		Horizontal,
		Vertical
	}
}
