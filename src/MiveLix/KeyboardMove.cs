/*
 * Moves the owning node with the W, A, S and D keys. Key events only set or clear one flag per
 * key, and each Draw reads those flags to shift the absolute position along the node's own forward
 * and right axes. Opposite keys held together cancel out.
 */
using Uno;
using Uno.Platform;
using Uno.Scenes;

namespace MiveLix
{
	public class KeyboardMove : Component, IHandleEvent, IDraw
	{
		bool _isWDown;
		bool _isADown;
		bool _isSDown;
		bool _isDDown;
		public virtual bool HandleEvent(Context c)
		{
			switch (c.EventType)
			{
				case EventType.KeyDown: return OnKeyDown(c);
				case EventType.KeyUp: return OnKeyUp(c);
			}
			return false;
		}
		public virtual void Draw(DrawContext c)
		{
			// Skips the transform write on frames with no key held.
			if (!(_isWDown || _isADown || _isSDown || _isDDown))
				return;
			var position = Transform.AbsolutePosition;
			var forward = Transform.AbsoluteForward;
			var right = Transform.AbsoluteRight;
			// Speed is 100 units per second scaled by the frame time; for example, at 0.016 s per
			// frame each held key moves 1.6 units.
			var factor = 100.0f * (float)Application.FrameInterval;
			if (_isWDown)
				position += forward * factor;
			if (_isADown)
				position -= right * factor;
			if (_isSDown)
				position -= forward * factor;
			if (_isDDown)
				position += right * factor;
			Transform.AbsolutePosition = position;
		}
		bool OnKeyDown(Context e)
		{
			switch (e.Key)
			{
				case Keys.W:
					_isWDown = true;
					break;
				case Keys.A:
					_isADown = true;
					break;
				case Keys.S:
					_isSDown = true;
					break;
				case Keys.D:
					_isDDown = true;
					break;
			}
			// Returns false so the key event is not marked handled and other handlers still
			// receive it.
			return false;
		}
		bool OnKeyUp(Context e)
		{
			switch (e.Key)
			{
				case Keys.W:
					_isWDown = false;
					break;
				case Keys.A:
					_isADown = false;
					break;
				case Keys.S:
					_isSDown = false;
					break;
				case Keys.D:
					_isDDown = false;
					break;
			}
			return false;
		}
	}
}
