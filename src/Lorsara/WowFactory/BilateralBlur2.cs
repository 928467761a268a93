using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// A seven-tap blur along Direction that keeps edges: taps at other depths or facing other ways
	/// count less, by the DepthEffect and NormalEffect exponents.
	/// </summary>
	public class BilateralBlur2
	{
		OpenGL.DrawCall _draw;
		readonly ScreenQuad _quad = new ScreenQuad();

		public float NormalEffect { get; set; }
		public float DepthEffect { get; set; }
		public Float2 Direction { get; set; }

		public BilateralBlur2()
		{
			_draw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(197));
		}

		public void Draw(DrawContext c, GBuffer buffer, Texture2D src)
		{
			var texel = new Float2(Direction.X / src.Size.X, Direction.Y / src.Size.Y);
			var locations = _draw.Program.AttributeAndUniformLocations;
			_draw.Use();
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			// Three taps before the centre, then three after it.
			_draw.Uniform(locations[1], texel * new Float2(-3f));
			_draw.Uniform(locations[2], texel * new Float2(-2f));
			_draw.Uniform(locations[3], texel * new Float2(-1f));
			_draw.Uniform(locations[4], texel);
			_draw.Uniform(locations[5], texel * new Float2(2f));
			_draw.Uniform(locations[6], texel * new Float2(3f));
			_draw.Uniform(locations[7], buffer.NormalDepth.Near);
			_draw.Uniform(locations[8], buffer.NormalDepth.Far);
			_draw.Uniform(locations[9], DepthEffect);
			_draw.Uniform(locations[10], NormalEffect);
			_draw.Sampler(locations[11], src, SamplerState.LinearClamp);
			_draw.Sampler(locations[12], buffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_quad.Draw(_draw);
		}
	}
}
