using Uno;
using Uno.Scenes;

namespace MiveLix
{
	public class PebblesRenderer : AnimatedObject
	{
	}
}
