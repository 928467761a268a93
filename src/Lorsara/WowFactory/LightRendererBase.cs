using Uno.Scenes;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// A light visitor over a G-buffer; each renderer overrides the light kinds it shades and the
	/// others add nothing.
	/// </summary>
	public class LightRendererBase : ILightVisitor
	{
		readonly GBuffer _buffer;

		public LightRendererBase(GBuffer buffer)
		{
			_buffer = buffer;
		}

		protected GBuffers.NormalDepth NormalDepth { get { return _buffer.NormalDepth; } }
		protected GBuffers.DiffuseShininess DiffuseShininess { get { return _buffer.DiffuseShininess; } }

		public virtual void Visit(Light light, Context c) {}
		public virtual void Visit(PointLight light, Context c) {}
		public virtual void Visit(DirectionalLight light, Context c) {}
		public virtual void Visit(SpotLight light, Context c) {}
		public virtual void Visit(EnvironmentLight light, Context c) {}
	}
}
