using Uno;
using Uno.Scenes;

namespace MiveLix
{
	public class SpikesRenderer : AnimatedObject
	{
		public Float3 EmissiveColor { get; set; }
	}
}
