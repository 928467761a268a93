/*
 * Gizmo axis parts as bit flags, where combinations OR single axes, e.g. XY = 1|2 = 3.
 */
using Uno.Scenes;

namespace Uno.Scenes.Designer.Gizmos
{
	public enum Part
	{
		None = 0,
		X    = 1,
		Y    = 1 << 1,
		Z    = 1 << 2,
		XY   = 1 | (1 << 1),
		XZ   = 1 | (1 << 2),
		YZ   = (1 << 1) | (1 << 2),
		XYZ  = 1 | (1 << 1) | (1 << 2)
	}
}
