using Uno.Graphics;

namespace Uno.Scenes
{
	/// <summary>
	/// A light component. Accept hands the light to the visitor's overload for its own type.
	/// </summary>
	public class Light : Component
	{
		public Float3 Color { get; set; }
		public float Multiplier { get; set; }
		public bool CastShadow { get; set; }

		public Light()
		{
			Color = new Float3(1);
			Multiplier = 1;
		}

		public virtual void Accept(ILightVisitor visitor, Context c)
		{
			visitor.Visit(this, c);
		}
	}

	public class PointLight : Light
	{
		public float Radius { get; set; }

		public PointLight()
		{
			Radius = 100;
		}

		public override void Accept(ILightVisitor visitor, Context c)
		{
			visitor.Visit(this, c);
		}
	}

	/// <summary>
	/// Shines along its transform's forward axis in a cone of Extent degrees, out to Range.
	/// </summary>
	public class SpotLight : Light
	{
		public float Extent { get; set; }
		public float Range { get; set; }
		public int ShadowMapResolution { get; set; }
		/// <summary>
		/// The light's ShadowMap.DepthBias extension value.
		/// </summary>
		public float ShadowMapDepthBias { get { return GetValue(Lorsara.WowFactory.ShadowMap.DepthBias); } }

		public SpotLight()
		{
			Extent = 45;
			Range = 100;
			ShadowMapResolution = 512;
		}

		public override void Accept(ILightVisitor visitor, Context c)
		{
			visitor.Visit(this, c);
		}
	}

	public class DirectionalLight : Light
	{
		public override void Accept(ILightVisitor visitor, Context c)
		{
			visitor.Visit(this, c);
		}
	}

	public class EnvironmentLight : Light
	{
		public float Radius { get; set; }
		public TextureCube EnvironmentMap { get; set; }

		public EnvironmentLight()
		{
			Radius = 100;
		}

		public override void Accept(ILightVisitor visitor, Context c)
		{
			visitor.Visit(this, c);
		}
	}
}
