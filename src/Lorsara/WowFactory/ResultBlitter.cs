using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.WowFactory
{
	/// <summary>
	/// Draws the lit image into the current target, through the colour ramp when that is on, with
	/// the depth-of-field weight |clamp((depth - FocusDepth) / FocusRange, -1, 1)| in alpha.
	/// </summary>
	public class ResultBlitter
	{
		readonly GBuffer _buffer;
		OpenGL.DrawCall _rampDraw;
		OpenGL.DrawCall _plainDraw;
		readonly ScreenQuad _quad = new ScreenQuad();

		public bool ColorRampEnabled { get; set; }
		public Texture2D ColorRamp { get; set; }
		public float FocusRange { get; set; }
		public float FocusDepth { get; set; }

		public ResultBlitter(GBuffer buffer)
		{
			_buffer = buffer;
			_rampDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(198));
			_plainDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(199));
		}

		/// <summary>
		/// writeAlpha keeps the depth-of-field weight for the blur passes that read it.
		/// </summary>
		public void Draw(Texture2D color, bool writeAlpha)
		{
			bool ramp = ColorRampEnabled;
			var draw = ramp ? _rampDraw : _plainDraw;
			var locations = draw.Program.AttributeAndUniformLocations;
			draw.Use();
			draw.DepthTestEnabled = false;
			draw.WriteDepth = false;
			draw.WriteAlpha = writeAlpha;
			draw.Uniform(locations[1], _buffer.NormalDepth.Near);
			draw.Uniform(locations[2], _buffer.NormalDepth.Far);
			draw.Uniform(locations[3], FocusDepth);
			draw.Uniform(locations[4], FocusRange);
			int i = 5;
			if (ramp) draw.Sampler(locations[i++], ColorRamp, SamplerState.LinearClamp);
			draw.Sampler(locations[i++], color, SamplerState.LinearClamp);
			draw.Sampler(locations[i], _buffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_quad.Draw(draw);
		}
	}
}
