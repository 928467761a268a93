using Uno;
using Uno.Platform;
using Uno.Scenes;

namespace MiveLix
{
	/// <summary>
	/// Pebbles: five rigid pieces of slots 62-82 moved by baked frames (340 matrices each) and a
	/// still heap of thirty more (slots 83-86, 6120 = 30 x 204 vertices); the five pieces share
	/// one uv buffer. AnimationTime is seconds along the frames; nothing glows.
	/// </summary>
	public class PebblesRenderer : PieceRenderer
	{
		// The rate the frames were baked at is not in the data; 30 a second is assumed.
		const float FramesPerSecond = 30f;

		Piece[] _pieces;
		Float4x4[][] _frames;
		Piece _heap;

		public PebblesRenderer()
			: base(214, 12, 9, 10, 11)
		{
			_pieces = new[]
			{
				new Piece(63, 64, 65, 66, 204),
				new Piece(63, 68, 69, 70, 204),
				new Piece(63, 72, 73, 74, 204),
				new Piece(63, 76, 77, 78, 204),
				new Piece(63, 80, 81, 82, 204),
			};
			_frames = new[] { Frames(62), Frames(67), Frames(71), Frames(75), Frames(79) };
			_heap = new Piece(83, 84, 85, 86, 6120);
		}

		static Float4x4[] Frames(int slot)
		{
			return (Float4x4[])AppBundleRegistry.Get(slot);
		}

		// The frame at time, blended linearly toward the next; held at the first and last.
		static Float4x4 Frame(Float4x4[] frames, float time)
		{
			var f = Math.Clamp(time * FramesPerSecond, 0, frames.Length - 1);
			int i = (int)f;
			return i + 1 < frames.Length ? Lerp(frames[i], frames[i + 1], f - i) : frames[i];
		}

		public override void OnDraw(DrawContext dc)
		{
			for (int i = 0; i < _pieces.Length; i++)
				DrawPiece(dc, _pieces[i], Frame(_frames[i], AnimationTime), new Float3(0), null);
			DrawPiece(dc, _heap, Float4x4.Identity, new Float3(0), null);
		}
	}
}
