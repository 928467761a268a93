/*
 * Keeps an entity's position, rotation quaternion and scaling as plain fields and derives every
 * matrix, absolute value and axis from them on each read, with nothing cached. Absolute getters
 * recurse through ParentTransform, so their cost grows with the number of transformed ancestors.
 * Absolute setters turn the given world value into a local one against the parent's current state.
 */
namespace Uno.Scenes
{
	/// <summary>
	/// Places its entity: scaled, then rotated, then moved (row vectors), relative to the transform
	/// of the nearest ancestor entity that has one. Forward is local -Z, right local +X.
	/// </summary>
	public class Transform : Component
	{
		Float3 _position;
		/// <summary>
		/// The identity rotation: x, y and z zero, w one.
		/// </summary>
		Float4 _rotation = new Float4(0, 0, 0, 1);
		Float3 _scaling = new Float3(1);

		public Float3 Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public Float4 RotationQuaternion
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		/// <summary>
		/// The rotation as degrees about X, then Y, then Z.
		/// </summary>
		public Float3 RotationDegrees
		{
			get
			{
				var m = Matrix.RotationQuaternion(_rotation);
				const double toDegrees = 180 / global::System.Math.PI;
				// The asin argument is clamped to -1..1 so rounding just past it gives ±90 degrees
				// instead of NaN.
				return new Float3(
					(float)(global::System.Math.Atan2(m.M23, m.M33) * toDegrees),
					(float)(global::System.Math.Asin(Math.Clamp(-m.M13, -1, 1)) * toDegrees),
					(float)(global::System.Math.Atan2(m.M12, m.M11) * toDegrees));
			}
			set { _rotation = Quaternion.FromEulerAngleDegrees(value.X, value.Y, value.Z); }
		}

		public Float3 Scaling
		{
			get { return _scaling; }
			set { _scaling = value; }
		}

		Transform ParentTransform
		{
			get
			{
				var parent = Entity != null ? Entity.Parent : null;
				// Skips ancestor entities without a Transform, ending at null at the top of the
				// tree.
				while (parent != null && parent.Transform == null)
					parent = parent.Parent;
				return parent != null ? parent.Transform : null;
			}
		}

		public Float4x4 Local
		{
			get { return Matrix.Mul(Matrix.Mul(Matrix.Scaling(_scaling), Matrix.RotationQuaternion(_rotation)), Matrix.Translation(_position)); }
		}

		public Float4x4 InverseLocal
		{
			get
			{
				// Undoes the steps in reverse order; a zero scaling component makes its reciprocal
				// infinite.
				return Matrix.Mul(Matrix.Mul(Matrix.Translation(-_position), Matrix.RotationQuaternion(Quaternion.Invert(_rotation))),
					Matrix.Scaling(new Float3(1 / _scaling.X, 1 / _scaling.Y, 1 / _scaling.Z)));
			}
		}

		/// <summary>
		/// Local space to world space: the local matrix, then the parent's absolute one.
		/// </summary>
		public Float4x4 Absolute
		{
			get
			{
				var parent = ParentTransform;
				// Example: with no rotation or scaling, local position (1,0,0) under a parent at
				// (0,2,0) lands at (1,2,0).
				return parent == null ? Local : Matrix.Mul(Local, parent.Absolute);
			}
		}

		public Float4x4 InverseAbsolute
		{
			get
			{
				var parent = ParentTransform;
				return parent == null ? InverseLocal : Matrix.Mul(parent.InverseAbsolute, InverseLocal);
			}
		}

		public Float3 AbsolutePosition
		{
			get
			{
				var m = Absolute;
				// With row vectors the translation sits in the fourth row.
				return new Float3(m.M41, m.M42, m.M43);
			}
			set
			{
				var parent = ParentTransform;
				_position = parent == null ? value : Vector.TransformCoordinate(value, parent.InverseAbsolute);
			}
		}

		public Float4 AbsoluteRotationQuaternion
		{
			get
			{
				var parent = ParentTransform;
				return parent == null ? _rotation : Quaternion.Mul(_rotation, parent.AbsoluteRotationQuaternion);
			}
			set
			{
				var parent = ParentTransform;
				// Solves for the local rotation whose product with the parent's absolute rotation
				// equals value.
				_rotation = parent == null ? value : Quaternion.Mul(value, Quaternion.Invert(parent.AbsoluteRotationQuaternion));
			}
		}

		public Float3 AbsoluteForward
		{
			get { return Vector.Transform(new Float3(0, 0, -1), AbsoluteRotationQuaternion); }
		}

		public Float3 AbsoluteRight
		{
			get { return Vector.Transform(new Float3(1, 0, 0), AbsoluteRotationQuaternion); }
		}
	}
}
