/*
 * An empty class marked [Hide]; it declares no settings or behaviour.
 */
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Scenes.Designer;

namespace Uno.Scenes.Designer.Gizmos
{
	[Hide]
	public class GizmoConfig
	{
	}
}
