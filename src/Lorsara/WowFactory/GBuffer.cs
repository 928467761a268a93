namespace Lorsara.WowFactory
{
	/// <summary>
	/// The two G-buffer targets one frame fills: normals with depth, and diffuse with shininess.
	/// </summary>
	public class GBuffer
	{
		public GBuffers.NormalDepth NormalDepth { get; private set; }
		public GBuffers.DiffuseShininess DiffuseShininess { get; private set; }

		public GBuffer()
		{
			NormalDepth = new GBuffers.NormalDepth();
			DiffuseShininess = new GBuffers.DiffuseShininess();
		}
	}
}
