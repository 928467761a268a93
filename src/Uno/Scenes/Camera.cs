namespace Uno.Scenes
{
	/// <summary>
	/// A perspective camera looking down its transform's forward axis (local -Z). Its projection
	/// follows GL's clip convention: ZNear maps to depth -1 and ZFar to +1. With AutoAspect the
	/// aspect is that of the current viewport.
	/// </summary>
	public class Camera : Component
	{
		Transform _ownTransform;

		public float FovDegrees { get; set; }
		public float Aspect { get; set; }
		public bool AutoAspect { get; set; }
		public float ZNear { get; set; }
		public float ZFar { get; set; }

		public Camera(float fovDegrees, float aspect, float zNear, float zFar)
		{
			FovDegrees = fovDegrees;
			Aspect = aspect;
			ZNear = zNear;
			ZFar = zFar;
			AutoAspect = true;
		}

		/// <summary>
		/// The entity's transform, or the camera's own when it belongs to no entity.
		/// </summary>
		public override Transform Transform
		{
			get
			{
				if (Entity != null)
					return Entity.Transform;
				return _ownTransform ?? (_ownTransform = new Transform());
			}
		}

		public Float4x4 View
		{
			get { return Transform.InverseAbsolute; }
		}

		public Float4x4 ViewProjection
		{
			get { return Matrix.Mul(View, Projection); }
		}

		public Float4x4 InverseProjection
		{
			get { return Matrix.Invert(Projection); }
		}

		Float4x4 Projection
		{
			get
			{
				var aspect = Aspect;
				if (AutoAspect)
				{
					var size = Application.Viewport.Size;
					aspect = (float)size.X / size.Y;
				}
				var f = (float)(1 / global::System.Math.Tan(FovDegrees * global::System.Math.PI / 360));
				var m = new Float4x4();
				m.M11 = f / aspect;
				m.M22 = f;
				m.M33 = (ZFar + ZNear) / (ZNear - ZFar);
				m.M34 = -1;
				m.M43 = 2 * ZFar * ZNear / (ZNear - ZFar);
				return m;
			}
		}
	}
}
