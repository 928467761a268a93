namespace Uno.Scenes.DefaultMaterials
{
	public class DefaultMaterial : Material
	{
	}

	public class ColoredMaterial : Material
	{
		public Float3 DiffuseColor { get; set; }
	}

	public class EmissiveMaterial : ColoredMaterial
	{
		public Float3 EmissiveColor { get; set; }
	}
}
