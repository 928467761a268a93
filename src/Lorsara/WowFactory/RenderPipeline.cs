/*
 * Declares four empty Pass types that serve purely as distinct pass markers; DepthPass is pushed
 * by ShadowMapLightRenderer while it fills a shadow map.
 */
using Uno.Scenes;

using Vector=Uno.Vector;

namespace Lorsara.WowFactory
{
	public class EmissivePass : Pass
	{
		public EmissivePass () {}
	}

	public class DepthPass : Pass
	{
		public DepthPass () {}
	}

	public class NormalDepthPass : Pass
	{
		public NormalDepthPass () {}
	}

	public class DiffuseShininessPass : Pass
	{
		public DiffuseShininessPass () {}
	}
}
