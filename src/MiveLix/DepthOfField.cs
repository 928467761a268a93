/*
 * Declares an empty class that holds no state and does nothing.
 */
using Uno;
using Uno.Scenes;
using Uno.Graphics;
using Lorsara.WowFactory;
using Lorsara.WowFactory.GBuffers;

namespace MiveLix
{
	public class DepthOfField
	{
		
	}
}
