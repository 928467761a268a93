using Uno;
using Uno.Scenes;

namespace MiveLix
{
	public class FlowerRenderer : AnimatedObject
	{
		public Float3 EmissiveColor { get; set; }
	}
}
