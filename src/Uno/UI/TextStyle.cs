/*
 * Holds a font face and point size, and lazily renders a bitmap font from them for a fixed set of
 * characters. Changing either value drops the cached bitmap font and raises Changed. It also owns
 * a text renderer whose character capacity only grows.
 */
using System;
using Uno;
using Uno.Collections;
using Uno.Content.Fonts;
using Uno.Content.SpriteFonts;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes.Designer;

namespace Uno.UI
{
	[Spawns("Uno.Content.Fonts.FontFace", "FontFace")]
	public class TextStyle
	{
		public event EventHandler Changed;

		public Font BitmapFont
		{
			get
			{
				if (_fontFace == null)
				{
					return null;
				}

				// The rendered font is cached until the FontFace or Size setter sets this field
				// back to null, so the next read renders it again.
				if (_bitmapFont == null)
				{
					_bitmapFont = FontFaceHelper.RenderBitmapFont(FontFace, Size, "!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~");
				}
				return _bitmapFont;
			}
		}

		Font _bitmapFont;

		FontFace _fontFace;
		public FontFace FontFace
		{
			get
			{
				return _fontFace;
			}
			set
			{
				// Assigning null is ignored, so once a face is set it can never be cleared back to
				// null.
				if (_fontFace == value)
					{ return; }
				if (value == null)
					{ return; }
				_fontFace = value;
				_bitmapFont = null;

				OnChanged();
			}
		}

		float _size;
		public float Size
		{
			get
			{
				return _size;
			}
			set
			{
				if (_size == value)
					{ return; }
				_size = value;
				// The negated comparisons also catch NaN, so NaN becomes 1; for example, 0.5
				// becomes 1 and 200 becomes 128.
				if (!(_size >= 1f)) { _size = 1f; }
				if (!(_size <= 128f)) { _size = 128f; }
				_bitmapFont = null;

				OnChanged();
			}
		}

		TextRenderer renderer;
		[Hide]
		public TextRenderer Renderer
		{
			[Hide]
			get { return renderer; }
		}

		void OnChanged()
		{
			if(Changed!= null)
			{
				Changed(this, new EventArgs());
			}
		}

		int _maxCharCount;
		/// <summary>
		/// Capacity at least doubles. From 100, a request for 150 gives 200 and a request for 500
		/// gives 500. Each growth replaces the renderer, so a reference taken earlier from Renderer
		/// keeps pointing to the old one.
		/// </summary>
		public void EnsureRendererCapacity(int maxCharCount)
		{
			if(maxCharCount > _maxCharCount)
			{
				_maxCharCount = Math.Max(_maxCharCount * 2, maxCharCount);
				renderer = new TextRenderer(_maxCharCount, new BitmapFontShader(), null);
			}
		}

		public TextStyle()
		{
			_size = 12f;
			_maxCharCount = 100;

			renderer = new TextRenderer(_maxCharCount, new BitmapFontShader(), null);
		}
	}
}
