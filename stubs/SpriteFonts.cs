// Stand-in for the engine's bitmap-font text rendering (Uno.Content.SpriteFonts: Font,
// FontFaceHelper, TextRenderer, BitmapFontShader), whose rasteriser is not in the tree and which no
// served package does for this code. Nothing is rasterised or drawn: these only let TextStyle run.
using Uno.Content.Fonts;

namespace Uno.Content.SpriteFonts
{
    /// <summary>A face rendered at one size for a set of characters; it holds no glyphs here.</summary>
    public class Font
    {
    }

    public static class FontFaceHelper
    {
        public static Font RenderBitmapFont(FontFace face, float size, string characters)
        {
            return new Font();
        }
    }

    public class BitmapFontShader
    {
    }

    public class TextRenderer
    {
        public TextRenderer(int maxCharCount, BitmapFontShader shader, Font font)
        {
        }
    }
}
