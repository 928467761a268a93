/*
 * Rotates the owning node while a pointer is held. Pointer down stores the start position and
 * rotation, each move rebuilds the rotation from that stored state, and pointer up ends the drag.
 */
using Uno;
using Uno.Scenes;

namespace MiveLix
{
	public class MouseTurn : Component, IHandleEvent
	{
		bool _isRotating;
		Float2 _capturedMousePos;
		Float4 _capturedRot;
		public virtual bool HandleEvent(Context c)
		{
			switch (c.EventType)
			{
				case EventType.PointerDown: return OnMouseDown(c);
				case EventType.PointerMove: return OnMouseMove(c);
				case EventType.PointerUp: return OnMouseUp(c);
			}
			return false;
		}
		bool OnMouseDown(Context e)
		{
			// A second press while already rotating returns false and keeps the first capture.
			if (!_isRotating)
			{
				_isRotating = true;
				_capturedMousePos = e.PointCoord;
				_capturedRot = Transform.RotationQuaternion;
				return true;
			}
			return false;
		}
		bool OnMouseMove(Context e)
		{
			if (_isRotating)
			{
				var radiansPerPixel = 0.0025f;
				var diff = e.PointCoord - _capturedMousePos;
				// The rotation is rebuilt from the captured state rather than accumulated, so it
				// depends only on the total drag; for example, 400 pixels to the right gives a
				// turn of -1 radian about Z.
				var turn = Quaternion.RotationAxis(new Float3(0, 0, 1), -diff.X * radiansPerPixel);
				var pitch = Quaternion.RotationAxis(new Float3(1, 0, 0), -diff.Y * radiansPerPixel);
				Transform.RotationQuaternion = Quaternion.Mul(Quaternion.Mul(pitch, _capturedRot), turn);
				return true;
			}
			return false;
		}
		bool OnMouseUp(Context e)
		{
			if (_isRotating)
			{
				_isRotating = false;
				return true;
			}
			return false;
		}
	}
}
