/*
 * Static holder for two Light extension properties, DepthBias and Quality, created with arguments
 * 2 and 1; the static constructor runs _TypeInit so both exist before first use.
 */
using Uno.Scenes;

namespace Lorsara.WowFactory
{
	public static class ShadowMap
	{
		public static ExtensionProperty<Light,float> DepthBias;
		public static ExtensionProperty<Light,float> Quality;

		static ShadowMap()
		{
			_TypeInit();
		}

		public static void _TypeInit()
		{
			DepthBias = new Uno.Scenes.ExtensionProperty<Light,float>(2);
			Quality = new Uno.Scenes.ExtensionProperty<Light,float>(1);
		}
	}
}
