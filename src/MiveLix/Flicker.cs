using Uno;
using Uno.Collections;
using Uno.Scenes;

namespace MiveLix
{
	public class Flicker : Component, IDraw
	{
		static Random rand = new Random(1);

		public Flicker()
		{
			factor = 1;
		}
		float factor;
		float phase;
		// Each light's factor and the colour it gave that light, so lights of one entity keep
		// their own.
		Dictionary<Light, float> factors = new Dictionary<Light, float>();
		Dictionary<Light, Float3> flickered = new Dictionary<Light, Float3>();

		public virtual void Draw(DrawContext dc)
		{

			Entity.Components.Each<Light>(FlickerLight);
		}

		void FlickerLight(Light light)
		{
			// The shared seed-1 generator makes the flicker sequence identical on every run.
			phase+= Math.Sin(rand.NextFloat() * (float)Application.FrameInterval * 60.0f) * rand.NextFloat() * 0.5f;
			// Divides out this light's factor of last frame before applying the new one, so the
			// colour swings within 0.8 to 1.0 of its base instead of compounding. A colour written
			// since then (the animation keys some lights' colours every frame) is the base itself.
			Float3 last;
			if (flickered.TryGetValue(light, out last) && Vector.Length(light.Color - last) == 0)
				light.Color = light.Color / factors[light];
			factor = (Math.Sin(phase) * 0.5f + 0.5f)*0.2f + 0.8f;
			light.Color = light.Color * factor;
			factors[light] = factor;
			flickered[light] = light.Color;
		}



	}

	
}
