using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;

namespace MiveLix
{
	/// <summary>
	/// Crystal spikes: five rigid pieces of slots 41-61, each with its own key array of matrices.
	/// AnimationIndex picks the clip, which is one piece with its keys; AnimationTime is seconds
	/// along them. The piece glows with EmissiveColor times EmissiveMap (the diffuse map when no
	/// emissive map is set).
	/// </summary>
	public class SpikesRenderer : PieceRenderer
	{
		public Float3 EmissiveColor { get; set; }
		public Texture2D EmissiveMap { get; set; }

		Piece[] _pieces;
		Float4x4Key[][] _keys;

		public SpikesRenderer()
			: base(173, 9, 10, 11, 12)
		{
			// The last two pieces have only their normals and tangents of their own; their uv
			// and position buffers are taken to be the third piece's (slots 52, 53).
			_pieces = new[]
			{
				new Piece(42, 43, 44, 45, 444),
				new Piece(47, 48, 49, 50, 498),
				new Piece(52, 53, 54, 55, 498),
				new Piece(52, 53, 57, 58, 498),
				new Piece(52, 53, 60, 61, 498),
			};
			_keys = new[] { Keys(41), Keys(46), Keys(51), Keys(56), Keys(59) };
		}

		static Float4x4Key[] Keys(int slot)
		{
			return (Float4x4Key[])AppBundleRegistry.Get(slot);
		}

		public override void OnDraw(DrawContext dc)
		{
			int clip = (int)Math.Clamp(AnimationIndex, 0, _pieces.Length - 1);
			DrawPiece(dc, _pieces[clip], Sample(_keys[clip], AnimationTime), EmissiveColor, EmissiveMap ?? DiffuseMap);
		}
	}
}
