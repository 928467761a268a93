/*
 * A scene component that keeps material colours, shininess, animation index and time, and three
 * texture maps as plain properties; the attributes mark the colour pickers, a 0 to 120 range and a
 * 0.01 step. Draw renders nothing unless all three maps are set, and then hands off to OnDraw.
 * OnDraw is empty here and is the virtual hook that derived classes override to draw.
 */
using Uno;
using Uno.Scenes;
using Uno.Graphics;
using Uno.Scenes.Designer;

namespace MiveLix
{
	public class AnimatedObject : Component, IDraw
	{
		[Color] 
		public Float3 DiffuseColor
		{
			get { return _DiffuseColor; }
			set { _DiffuseColor = value; }
		}
		[Color] 
		public Float3 SpecularColor
		{
			get { return _SpecularColor; }
			set { _SpecularColor = value; }
		}
		public float AnimationIndex
		{
			get { return _AnimationIndex; }
			set { _AnimationIndex = value; }
		}
		[Interval(0.01f)] 
		public float AnimationTime
		{
			get { return _AnimationTime; }
			set { _AnimationTime = value; }
		}
		[Range(0, 120)] 
		public float Shininess
		{
			get { return _Shininess; }
			set { _Shininess = value; }
		}
		public Texture2D DiffuseMap
		{
			get { return _DiffuseMap; }
			set { _DiffuseMap = value; }
		}
		public Texture2D NormalMap
		{
			get { return _NormalMap; }
			set { _NormalMap = value; }
		}
		public Texture2D SpecularMap
		{
			get { return _SpecularMap; }
			set { _SpecularMap = value; }
		}
		/// <summary>
		/// If any one of the normal, diffuse or specular maps is null, the whole frame is skipped
		/// silently, with no error.
		/// </summary>
		public virtual void Draw(DrawContext c)
		{
			if (NormalMap == null) return;
			if (DiffuseMap == null) return;
			if (SpecularMap == null) return;
			OnDraw(c);
		}
		public virtual void OnDraw(DrawContext c)
		{
		}
		Float3 _DiffuseColor;
		Float3 _SpecularColor;
		float _AnimationIndex;
		float _AnimationTime;
		float _Shininess;
		Texture2D _DiffuseMap;
		Texture2D _NormalMap;
		Texture2D _SpecularMap;
	}
}
