using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// Screen-space ambient occlusion from the normal-depth buffer: a full-screen quad writing
	/// (Color * occlusion, 0) into the current target.
	/// </summary>
	public class AORenderer
	{
		OpenGL.DrawCall _draw;
		readonly ScreenQuad _quad = new ScreenQuad();

		public Float3 Color { get; set; }
		public float Multiplier { get; set; }
		public float Exponent { get; set; }
		public float Radius { get; set; }
		public float Bias { get; set; }
		public float Eps { get; set; }
		public float MaxScreenRadius { get; set; }

		public AORenderer()
		{
			Color = new Float3(1f);
			_draw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(196));
		}

		public void Draw(DrawContext c, GBuffer buffer)
		{
			var size = c.RenderTarget.Size;
			var locations = _draw.Program.AttributeAndUniformLocations;
			_draw.Use();
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.Uniform(locations[1], buffer.NormalDepth.Near);
			_draw.Uniform(locations[2], buffer.NormalDepth.Far);
			// Pixel coordinates, which seed each pixel's turn of the sample spiral.
			_draw.Uniform(locations[3], new Float2(size.X, size.Y));
			_draw.Uniform(locations[4], Radius);
			_draw.Uniform(locations[5], MaxScreenRadius);
			// The sample radius is in widths; y is scaled so the spiral stays round on screen.
			_draw.Uniform(locations[6], new Float2(1f, (float)size.X / size.Y));
			_draw.Uniform(locations[7], Bias);
			_draw.Uniform(locations[8], Eps);
			_draw.Uniform(locations[9], Multiplier);
			_draw.Uniform(locations[10], Exponent);
			_draw.Uniform(locations[11], Color);
			_draw.Sampler(locations[12], buffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_quad.Draw(_draw);
		}
	}
}
